/*
 * Holds the global content state, under a fixed content manager name of "Global"; Initialize only
 * sets IsInitialized and loads nothing.
 */
using FlatRedBall;
using FlatRedBall.Content;
using FlatRedBall.Graphics;

namespace mm
{
    #region Global Content Instructions	
    

    #endregion
	
	public static class GlobalContent
	{
        static string ContentManagerName = "Global";
        
        public static bool IsInitialized { get; private set; }
        public static bool ShouldStopLoading { get; set; }

        public static void Initialize()
        {
            IsInitialized = true;


        }
	}
}
