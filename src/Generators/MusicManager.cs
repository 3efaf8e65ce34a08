/*
 * Plays the game's music through XACT: one shared instance, created on first use, loads an audio
 * engine, wave bank and sound bank, then plays or stops two music cues. Initialize must run before
 * Activity, PlayMusic or StopMusic, since those use the engine and sound bank it creates. Activity
 * is meant to be called every frame, and Destroy disposes all three objects. PlayMusic picks a cue
 * by matching the given path against two fixed strings and stores that cue, which StopMusic later
 * reads.
 */
using Microsoft.Xna.Framework.Audio;
using FlatRedBall;

using mm.Entities;

namespace mm.Generators
{
    class MusicManager
    {
        #region Private Member variables
        /// <summary>
        /// Created by the first read of Instance and reused after that.
        /// </summary>
        private static MusicManager mInstance;

        private AudioEngine mAudioEngine;
        private WaveBank mWaveBank;
        private SoundBank mSoundBank;
        
        private Cue mGameOverMusic;
        private Cue mRunningMusic;

        /// <summary>
        /// Every PlayMusic call sets this back to false.
        /// </summary>
        private bool mFadeVolume;

        float test;

        #endregion

        #region Public Properties
        public static MusicManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new MusicManager();
                }
                return mInstance;
            }
        }

        public bool FadeVolume
        { get { return mFadeVolume; }
          set { mFadeVolume = value; }
        }

        public AudioEngine MMAudioEngine
        {
            get { return mAudioEngine; }
        }
        public WaveBank MMWaveBank
        {
            get { return mWaveBank; }
        }
        public SoundBank MMSoundBank
        {
            get { return mSoundBank; }
        }
        public Cue RunningMusic
        {
            get { return mRunningMusic; }
        }
        public Cue GameOverMusic
        {
            get { return mGameOverMusic; }
        }
        #endregion

        #region Setup/Teardown
        public void Initialize()
        {
            // Load the audio data
            mAudioEngine = new AudioEngine("Content/Sound/Music/mmgameaudio.xgs");
            mWaveBank = new WaveBank(mAudioEngine, "Content/Sound/Music/Wave Bank.xwb");
            mSoundBank = new SoundBank(mAudioEngine, "Content/Sound/Music/Sound Bank.xsb");
            // Both cues start as null, so StopMusic's null checks skip any music that has not
            // played since loading.
            mRunningMusic = null;
            mGameOverMusic = null;
        }

        public void Activity()
        {
            // The XACT engine advances cue playback only when Update is called, so playback
            // depends on this running each frame.
            mAudioEngine.Update();
        }

        public void Destroy()
        {
            // Disposing the banks and the engine releases their cues; Initialize loads them again.
            mSoundBank.Dispose();
            mWaveBank.Dispose();
            mAudioEngine.Dispose();
        }
        #endregion
        #region Public Methods
        public void PlayMusic(string FileName)
        {
            mFadeVolume = false;

            // The path must match exactly and is case-sensitive. No .ogg file is opened; the path
            // only picks a sound bank cue by name, and any other string plays nothing.
            if (FileName == "Content/Sound/Music/runningmusic.ogg")
            {

                // GetCue returns a new cue on each call and this field is overwritten, so
                // StopMusic can reach only the cue from the latest call.
                mRunningMusic = MMSoundBank.GetCue("RunningMusic");

                mRunningMusic.Play();
                return;
               

            }
            else if (FileName == "Content/Sound/Music/gameover.ogg")
            {
                mGameOverMusic = MMSoundBank.GetCue("GameOver");
                mGameOverMusic.Play();
            }
        }
        public void StopMusic()
        {
            // Stops at most one cue per call, and the game-over cue is checked only when the
            // running cue is not playing. A cue that was never played is null. Running music stops
            // as authored, letting its authored release play; game-over music is cut off
            // immediately.
            if (mRunningMusic != null && mRunningMusic.IsPlaying)
            {
                mRunningMusic.Stop(AudioStopOptions.AsAuthored);
            }
            else if (mGameOverMusic != null && mGameOverMusic.IsPlaying)
            {
                mGameOverMusic.Stop(AudioStopOptions.Immediate);
            }
        }
        #endregion
    }
}
