/*
 * Empty hooks that the generated newentity code calls on initialize, activity, destroy and static
 * load.
 */
namespace mm.Entities
{
	public partial class newentity
	{
		private void CustomInitialize()
		{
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
