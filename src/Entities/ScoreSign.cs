using FlatRedBall.Graphics;
namespace mm.Entities
{
	public partial class ScoreSign
	{
        /// <summary>
        /// Starting alpha, and the alpha at which a fading sign destroys itself.
        /// </summary>
        public float MinAlpha;
        /// <summary>
        /// Initialization logic which is execute only one time for this Entity (unless the Entity is pooled).
        /// This method is called when the Entity is added to managers. Entities which are instantiated but not
        /// added to managers will not have this method called.
        /// </summary>
        private void CustomInitialize()
        {
            this.ScoreText.Scale = 6f;
            this.ScoreText.Spacing = 6f;
            this.ScoreText.NewLineDistance = 6f;
            this.ScoreText.Alpha = this.MinAlpha;
            this.ScoreText.AlphaRate = this.ScoreTextAlphaRate;
            // Copied once, so the sign keeps the game speed it was created at, changed afterwards
            // only by its own acceleration.
            this.XVelocity = Generators.SpeedManager.Instance.CurrentVelocity;
            this.XAcceleration = Generators.SpeedManager.Instance.CurrentAcceleration;
        }

        private void CustomActivity()
        {
            if (this.ScoreText.Alpha == 1.0f)
            {
                // The fade-out runs at half the current fade-in rate: a rate of 2 becomes -1, so
                // half a second in and one second out.
                this.ScoreText.AlphaRate = -this.ScoreTextAlphaRate/2f;
            }
            else if (this.ScoreText.Alpha == this.MinAlpha && this.ScoreText.AlphaRate < 0)
            {
                // The negative-rate test keeps a sign that starts at MinAlpha and is still fading
                // in from destroying itself at once.
                Destroy();
            }
        }

        private void CustomDestroy()
        {
            
        }

        private static void CustomLoadStaticContent(string contentManagerName)
        {

        }
	}
}
