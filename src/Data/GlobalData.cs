using System.IO.IsolatedStorage;
using FlatRedBall;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework.GamerServices;
#if WINDOWS_PHONE
using Microsoft.Phone.Net.NetworkInformation;
#endif

using Microsoft.Xna.Framework.Content;

namespace mm.Data
{
    public class GlobalData
    {
        #region Fields

        public enum VisibleScreenState { InstructionsScreen, HighScoresScreen, GameScreen, CreditsScreen, TimesUpPleaseBuyScreen, SignInLiveScreen, PleasePurchaseGameScreen, PurchaseThanksScreen };

        static GlobalData mInstance;
        string mUserName;
        string mUserFolder;
        float mPlayerScore;
        bool mInstructionsShowing;
        bool mHighScoresShowing;
        string mLastNameInput;
        bool mResetGameScreen;
        VisibleScreenState mVisibleScreen;
        VisibleScreenState mLastVisibleScreen;
        bool mPlayerWantsToQuit;
        bool mControllerSelected;
        int mActiveControllerIndex;
        IsolatedStorageFile mStorageFile;
#if WINDOWS_PHONE
        IDeviceNetworkInformation mNetworkInfo = null;
#endif
        GamerServicesComponent mGSC;
        SignedInGamer mGamerProfile;
        bool mIsPaused;
        bool mKillTrialPlayer;

        ContentManager mContent;

        BitmapFont mAriel;
        BitmapFont mArielSmall;
        BitmapFont mArielBlack;
        BitmapFont mCourier;
        BitmapFont mDomoAregato;

        #endregion

        #region Properties

        public static GlobalData Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new GlobalData();
                    return mInstance;
                }
                else
                {
                    return mInstance;
                }
            }
        }

        public string UserName
        {
            get { return mUserName; }
            set { mUserName = value; }
        }

        public string UserFolder
        {
            get { return mUserFolder; }
            set { mUserFolder = value; }
        }

        public float PlayerScore
        {
            get { return mPlayerScore; }
            set { mPlayerScore = value; }
        }

        public bool InstructionsShowing
        {
            get { return mInstructionsShowing; }
            set { mInstructionsShowing = value; }
        }

        public bool HighScoresShowing
        {
            get { return mHighScoresShowing; }
            set { mHighScoresShowing = value; }
        }

        public string LastNameInput
        {
            get { return mLastNameInput; }
            set { mLastNameInput = value; }
        }

        public bool ResetGameScreen
        {
            get { return mResetGameScreen; }
            set { mResetGameScreen = value; }
        }

        public VisibleScreenState VisibleScreen
        {
            get { return mVisibleScreen; }
            set { mVisibleScreen = value; }
        }

        public VisibleScreenState LastVisibleScreen
        {
            get { return mLastVisibleScreen; }
            set { mLastVisibleScreen = value; }
        }

        public bool PlayerWantsToQuit
        {
            get { return mPlayerWantsToQuit; }
            set { mPlayerWantsToQuit = value; }
        }

        public bool ControllerSelected
        {
            get { return mControllerSelected; }
            set { mControllerSelected = value; }
        }

        public int ActiveControllerIndex
        {
            get { return mActiveControllerIndex; }
            set { mActiveControllerIndex = value; }
        }

        public IsolatedStorageFile StorageFile
        {
            get { return mStorageFile; }
            set { mStorageFile = value; }
        }

        public SignedInGamer GamerProfile
        {
            get { return mGamerProfile; }
            set { mGamerProfile = value; }
        }

#if WINDOWS_PHONE
        public IDeviceNetworkInformation NetworkInformation
        {
            get { return mNetworkInfo; }
            set { mNetworkInfo = value; }
        }
#endif

        public bool IsPaused
        {
            get { return mIsPaused; }
            set { mIsPaused = value; }
        }

        public BitmapFont Ariel
        {
            get { return mAriel; }
            set { mAriel = value; }
        }

        public BitmapFont ArielSmall
        {
            get { return mArielSmall; }
            set { mArielSmall = value; }
        }

        public BitmapFont ArielBlack
        {
            get { return mArielBlack; }
            set { mArielBlack = value; }
        }

        public BitmapFont Courier
        {
            get { return mCourier; }
            set { mCourier = value; }
        }

        public BitmapFont DomoAregato
        {
            get { return mDomoAregato; }
            set { mDomoAregato = value; }
        }

        public ContentManager Content
        {
            get { return mContent; }
            set { mContent = value; }
        }
        
        //for the xbox Live
        public GamerServicesComponent GSC
        {
            get { return mGSC; }
            set { mGSC = value; }
        }


        public bool KillTrialPlayer
        {
            get { return mKillTrialPlayer; }
            set { mKillTrialPlayer = value; }
        }

        #endregion

        #region Functions

        public void LoadFonts(string ContentManagerName)
        {
            mAriel = new BitmapFont("Content/Fonts/ariel_0", "Content/Fonts/ariel.fnt", ContentManagerName);
            mArielSmall = new BitmapFont("Content/Fonts/ArielSmall_0", "Content/Fonts/ArielSmall.fnt", ContentManagerName);
        }

        #endregion
    }
}
