namespace mm.Entities
{
	public partial class TutorialArrow
	{
		/// <summary>
		/// Initialization logic which is execute only one time for this Entity (unless the Entity is pooled).
		/// This method is called when the Entity is added to managers. Entities which are instantiated but not
		/// added to managers will not have this method called.
		/// </summary>
		private void CustomInitialize()
		{
            // Runs on every AddToManagers, including reuse, so each arrow starts hidden until game
            // code shows the one it needs.
            DashArrow.Visible = false;
            DiveArrow.Visible = false;
            SlideArrow.Visible = false;
		}

		private void CustomActivity()
		{
			
		}

		private void CustomDestroy()
		{
            
		}

        private static void CustomLoadStaticContent(string contentManagerName)
        {

        }
	}
}
