/*
 * Holds the high score entries as a list that starts empty, ready for entries to be added.
 */
using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Instructions.Reflection;
using System.Xml.Serialization;
namespace mm.Data
{
	public partial class HighScoresList
	{
        public List<mm.Data.HighScore> Entries = new List<mm.Data.HighScore>();

        public HighScoresList () 
        {
        }
	}
}
