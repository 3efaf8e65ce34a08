/*
 * Tracks a screen's background load, from NotStarted through LoadingScreen to Done.
 */
namespace mm.Screens
{
    public enum AsyncLoadingState
    {
        NotStarted =0,
        LoadingScreen,
        Done
    }
}
