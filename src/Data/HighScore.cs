using FlatRedBall;
using System.Xml.Serialization;
#if IOS || WINDOWS_FON || ANDROID
using FlatRedBall.IO.Csv;
#endif 

namespace mm.Data
{
    /// <summary>
    ///  A class used for the high score list.
    /// </summary>
    public class HighScore
    {
        public int rank;
        public string playerName;
        public int playerScore;
    }
}
