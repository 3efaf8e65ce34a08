/*
 * Creates tutorial entities for a screen without pooling. Each Add method builds a new instance
 * with addToManagers true, so it is registered at once. Initialize must run first, because the Add
 * methods use the stored name and list.
 */
using FlatRedBall.Math;








namespace mm.Factories
{
	public static class TutorialFactory
	{
		private static string mContentManagerName;
		
		
		



		private static FlatRedBall.Math.PositionedObjectList<mm.Entities.TutorialMonk> mListFromScreen;

		public static void Initialize(FlatRedBall.Math.PositionedObjectList<mm.Entities.TutorialMonk> listFromScreen, string contentManager)
		{
			
			
			mContentManagerName = contentManager;

            mListFromScreen = listFromScreen;
		}
		


		
		
		public static mm.Entities.DashTutorial AddDashTutorial ()
		{
			
			mm.Entities.DashTutorial dashTutorial = new mm.Entities.DashTutorial(mContentManagerName, true);
			mListFromScreen.Add(dashTutorial);



			return dashTutorial;
			
			
		}
		public static mm.Entities.DiveTutorial AddDiveTutorial ()
		{
			
			mm.Entities.DiveTutorial diveTutorial = new mm.Entities.DiveTutorial(mContentManagerName, true);
			mListFromScreen.Add(diveTutorial);



			return diveTutorial;
			
			
		}
		public static mm.Entities.BirdTutorial AddBirdTutorial ()
		{
			
			mm.Entities.BirdTutorial birdTutorial = new mm.Entities.BirdTutorial(mContentManagerName, true);
			mListFromScreen.Add(birdTutorial);



			return birdTutorial;
			
			
		}
		
		public static mm.Entities.TutorialSign AddTutorialSign ()
		{
			
			// Unlike the other Add methods, this one returns the sign without adding it to the
			// screen list, so the caller keeps track of it and destroys it.
			mm.Entities.TutorialSign tutorialSign = new mm.Entities.TutorialSign(mContentManagerName, true);
			return tutorialSign;
			
			
		}
		
		
	}
}
