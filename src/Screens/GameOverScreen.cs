using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.IO.IsolatedStorage;

using mm.Entities;
using mm.Data;

using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Screens;
using FlatRedBall.Input;

using mm.Input;
using mm.Generators;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#if FRB_XNA || SILVERLIGHT
using Keys = Microsoft.Xna.Framework.Input.Keys;
#endif

namespace mm.Screens
{
    public partial class GameOverScreen
    {
        #region Private Member variables

        private List<HighScore> mHighScores;
        private List<FlatRedBall.Graphics.Text> mHighScoreBoard;
        #endregion

        #region Private Member variables
        private GlobalData mGlobalData;
        private mm.Input.InputHandler mInputHandler;
        private HighScoresList mHighScoresList;

        BackgroundManager mBackgroundManager;
        HighScore mNewHighScore;
        ScoreManager mScoreManager;
        MusicManager mMusicManager;

        #endregion

        #region Setup/Teardown
        /// <summary>
        /// Initializes (set positions) all movable objects before game starts
        /// </summary>
        public void CustomInitialize()
        {
            mGlobalData = GlobalData.Instance;

            mLayer.Name = "Test Layer";
            mHighScores = new List<HighScore>();
            mScoreManager = ScoreManager.Instance;
            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.HighScoresScreen;
            mMusicManager = MusicManager.Instance;
            mHighScoresList = new HighScoresList();
            mGlobalData.UserName = "Global";
            mGlobalData.StorageFile = IsolatedStorageFile.GetUserStoreForApplication();
            mInputHandler = new mm.Input.InputHandler();
            mInputHandler.Initialize();
            FirstInput = true;

            DeserializeHighScores();
            mGlobalData.PlayerScore = (float)Math.Round(mGlobalData.PlayerScore, 0);

            PlayerNameInputField.Visible = false;
            mHighScoreBoard = new List<Text>();

            AddPlayerScoreToList();
            OrderPlayerScores();
            InsertPlayerScore();



            TextAreaGraphic.Z = -1;
            TextAreaGraphic.Y = 2;
            TextAreaGraphic.X = SpriteManager.Camera.X;

            MessageDisplay.Font = mGlobalData.ArielSmall;
            MessageDisplay.ColorOperation = ColorOperation.Modulate;
            MessageDisplay.HorizontalAlignment = HorizontalAlignment.Center;
            MessageDisplay.X = SpriteManager.Camera.X;
            MessageDisplay.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(0.0f)  - 28;
            MessageDisplay.SetPixelPerfectScale(SpriteManager.Camera);
            MessageDisplay.AdjustPositionForPixelPerfectDrawing = true;

            RestartMessage.Text.DisplayText = "Press Enter When Done";
            RestartMessage.Text.SetColor(Color.Black.ToVector3().X, Color.Black.ToVector3().Y, Color.Black.ToVector3().Z);
            RestartMessage.Text.HorizontalAlignment = HorizontalAlignment.Center;
            RestartMessage.X = (SpriteManager.Camera.X ) - RestartMessage.Text.HorizontalCenter;
            RestartMessage.Y = SpriteManager.Camera.AbsoluteBottomYEdgeAt(0.0f) + 15;
            RestartMessage.Z = 0;
            RestartMessage.VisualRepresentation.ScaleX = 40;
            RestartMessage.Text.Font = mGlobalData.ArielSmall;
            RestartMessage.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
            RestartMessage.Text.SetColor(0.0f, 0.0f, 0.0f);
            RestartMessage.Text.SetPixelPerfectScale(SpriteManager.Camera);
            RestartMessage.Text.AdjustPositionForPixelPerfectDrawing = true;
            RestartMessage.Text.DisplayText = "Press A When Done";
            RestartMessage.XBoxButtonVisual.Texture = Button.SceneFile.Sprites.FindByName("AButton").Texture;
            RestartMessage.SetXBoxButtonLocation();
            RestartMessage.XBoxButtonVisual.Visible = true;

            ScoreDisplay.X = (0) - ScoreDisplay.HorizontalCenter;
            ScoreDisplay.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(0.0f) - 15;
            ScoreDisplay.Z = 0;

            mBackgroundManager = BackgroundManager.Instance;

            mMusicManager.PlayMusic("Content/Sound/Music/gameover.ogg");

        }

        /// <summary>
        /// Ends this screen and moves to the next screen.
        /// Apply code to perform any logic necessary before moving to the next screen.
        /// </summary>
        public void CustomDestroy()
        {


            for (int x = mHighScoreBoard.Count - 1; x > -1; x--)
            {
                mHighScoreBoard[x].RemoveSelfFromListsBelongingTo();
            }

            mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.GameScreen;
            mScoreManager.CurrentPlayerScore = 0;
            mScoreManager.LastPlayerScorePublished = 0;
            mGlobalData.ResetGameScreen = true;
            mGlobalData.HighScoresShowing = false;

            InputManager.ClearAllInput();
            InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].IgnoreButtonForOneFrame(Xbox360GamePad.Button.Start);

            mMusicManager.StopMusic();

        }

        /// <summary>
        /// Performs per-frame logic used to advance the main simulation.
        /// Apply Game Screen logic to this code.
        /// </summary>
        public void CustomActivity(bool firstTimeCalled)
        {
            UpdateCursor();
            const int NameStringLength = 12;

            if (mInputHandler.AlphaNumericKeys.ContainsKey(InputManager.Keyboard.GetStringTyped()))
            {
                if (PlayerNameInputField.DisplayText.Length < NameStringLength)
                {
                    PlayerNameInputField.DisplayText += InputManager.Keyboard.GetStringTyped();
                }
                FirstInput = false;
            }
            else if(InputManager.Keyboard.KeyTyped(Keys.Delete) || InputManager.Keyboard.KeyTyped(Keys.Back))
            {
                if (FirstInput)
                {
                    PlayerNameInputField.DisplayText = PlayerNameInputField.DisplayText.Remove(0);
                    FirstInput = false;
                }
                if (PlayerNameInputField.DisplayText.Length > 0)
                {
                    PlayerNameInputField.DisplayText = PlayerNameInputField.DisplayText.Remove(PlayerNameInputField.DisplayText.Length - 1);
                }
            }
            else if(InputManager.Keyboard.KeyTyped(Keys.Space))
            {
                if (PlayerNameInputField.DisplayText.Length < NameStringLength)
                { PlayerNameInputField.DisplayText += " "; }
                FirstInput = false;
            }
            else if (InputManager.Keyboard.KeyTyped(Keys.Enter) || InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.A))
            {
                PlayerNameInputField.DisplayText = PlayerNameInputField.DisplayText.Trim();
                mNewHighScore.playerName = PlayerNameInputField.DisplayText;
                mGlobalData.LastNameInput = mNewHighScore.playerName;
                mHighScoresList.Entries = mHighScores;
                SerializeHighScores(mHighScoresList);
                mGlobalData.PlayerScore = 0;
                mGlobalData.LastNameInput = PlayerNameInputField.DisplayText;
                IsActivityFinished = true;
            }

            if (RestartMessage.Text.Alpha == 0)
            {
                RestartMessage.Text.AlphaRate = 1;
            }
            else if (RestartMessage.Text.Alpha == 1)
            {
                RestartMessage.Text.AlphaRate = -1;
            }

        }


        private static void CustomLoadStaticContent(string contentManagerName)
        {
            


        }

        #endregion

        #region Serialization
        private void SerializeHighScores(HighScoresList listToSerialize)
        {
            IsolatedStorageFileStream stream = new IsolatedStorageFileStream("highscores.xml", FileMode.Create, mGlobalData.StorageFile);

            XmlSerializer serializer = new XmlSerializer(mHighScoresList.GetType());
            serializer.Serialize(stream, listToSerialize);

            stream.Close();
            stream.Dispose();
        }
        #endregion
        #region Deserialization
        private void DeserializeHighScores()
        {
            if (mGlobalData.StorageFile.FileExists("highscores.xml") == false)
            {
                HighScore testScore = new HighScore();
                testScore.playerName = "Gorilla One";
                testScore.playerScore = 8000;
                HighScore testScore2 = new HighScore();
                testScore2.playerName = "Your Grandfather Clevus";
                testScore2.playerScore = 4000;
                HighScore testScore3 = new HighScore();
                testScore3.playerName = "The Plumber";
                testScore3.playerScore = 3000;
                HighScore testScore4 = new HighScore();
                testScore4.playerName = "Your Creepy Neighbor";
                testScore4.playerScore = 2000;
                HighScore testScore5 = new HighScore();
                testScore5.playerName = "A Nameless Hedgehog";
                testScore5.playerScore = 1000;
                mHighScores.Add(testScore);
                mHighScores.Add(testScore2);
                mHighScores.Add(testScore3);
                mHighScores.Add(testScore4);
                mHighScores.Add(testScore5);
                mHighScoresList.Entries = mHighScores;
                SerializeHighScores(mHighScoresList);
                mHighScores.Clear();

            }

            IsolatedStorageFileStream iStoreStream = new IsolatedStorageFileStream("highscores.xml", FileMode.Open, mGlobalData.StorageFile);

            XmlSerializer serializer = new XmlSerializer(mHighScoresList.GetType());

            try
            {
                mHighScoresList = (HighScoresList)serializer.Deserialize(iStoreStream);
            }
            finally
            {
                iStoreStream.Close();
                iStoreStream.Dispose();
            }

            foreach (HighScore score in mHighScoresList.Entries)
            {
                mHighScores.Add(score);
            }
            
         }
        #endregion

        #region Private Method helpers
        private void AddPlayerScoreToList()
        {
            if (string.IsNullOrEmpty(mGlobalData.LastNameInput))
            {
                PlayerNameInputField.DisplayText = "New Player";
            }
            else
            {
                PlayerNameInputField.DisplayText = mGlobalData.LastNameInput;
            }

            PlayerNameInputField.Font = mGlobalData.Ariel;

            mNewHighScore = new HighScore();

            mNewHighScore.playerName = PlayerNameInputField.DisplayText;
            mNewHighScore.playerScore = (int)mGlobalData.PlayerScore;
        }
        #endregion
        #region File Open/Close

        #endregion

        #region Collections
        #endregion

        #region Sorting
        private void OrderPlayerScores()
        {
           var sortedList = from element in mHighScores
                             orderby element.playerScore descending
                             select element;
           mHighScores = sortedList.ToList();                  
        }

        #endregion
        #region Inserting
        private void InsertPlayerScore()
        {

            //determines where to put score
            //puts score
            int insertAtIndex = -1;
            for (int i = 0; i < mHighScores.Count; i++)
            {
                if (mHighScores[i].playerScore < mNewHighScore.playerScore)
                {
                    insertAtIndex = i;
                    break;
                }
            }

            if (insertAtIndex < 0 && mHighScores.Count <= 99)
            {
                mHighScores.Add(mNewHighScore);
            }
            else if (insertAtIndex < 0 && mHighScores.Count > 99)
            {
                mHighScores[99] = mNewHighScore;
            }
            else
            {
                mHighScores.Insert(insertAtIndex, mNewHighScore);
                // The table keeps 100 entries; the lowest drops out.
                if (mHighScores.Count > 100)
                {
                    mHighScores.RemoveAt(mHighScores.Count - 1);
                }
            }


            int rankVerticalDisplayIndex = 1;
            for (int i = 0; i < mHighScores.Count; i++)
            {
                HighScore tempHighScore = mHighScores[i];
                tempHighScore.rank = i + 1;
                if (tempHighScore == mNewHighScore || i < 11)
                {
                    Text rankText = new Text();
                    rankText.Z = -1f;
                    rankText.Font = mGlobalData.ArielSmall;
                    rankText.SetPixelPerfectScale(SpriteManager.Camera);
                    TextManager.AddText(rankText, Layer);
                    rankText.DisplayText = tempHighScore.rank.ToString();
                    rankText.X = SpriteManager.Camera.X - 43;
                    rankText.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(0.0f) - 32 - 7 * rankVerticalDisplayIndex;

                    if (tempHighScore.rank % 2 == 1)
                    {
                        rankText.ColorOperation = ColorOperation.Modulate;
                    }
                    else
                    {
                        rankText.ColorOperation = ColorOperation.ColorTextureAlpha;
                        rankText.SetColor(Color.Black.ToVector3().X,
                                          Color.Black.ToVector3().Y,
                                          Color.Black.ToVector3().Z);
                    }

                    mHighScoreBoard.Add(rankText);

                    if (tempHighScore == mNewHighScore)
                    {
                        PlayerNameInputField.Visible = true;
                        PlayerNameInputField.Font = mGlobalData.ArielSmall;
                        PlayerNameInputField.SetPixelPerfectScale(SpriteManager.Camera);
                        PlayerNameInputField.DisplayText = tempHighScore.playerName;
                        PlayerNameInputField.X =  SpriteManager.Camera.X - 34;
                        PlayerNameInputField.Y =  SpriteManager.Camera.AbsoluteTopYEdgeAt(0.0f) - 32 - 7 * rankVerticalDisplayIndex;
                        PlayerNameInputField.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                    else
                    {
                        Text nameText = new Text();
                        nameText.Font = mGlobalData.ArielSmall;
                        nameText.SetPixelPerfectScale(SpriteManager.Camera);
                        rankText.SetPixelPerfectScale(SpriteManager.Camera);
                        TextManager.AddText(nameText, Layer);
                        nameText.DisplayText = tempHighScore.playerName;
                        nameText.X =  SpriteManager.Camera.X - 34;
                        nameText.Y =  SpriteManager.Camera.AbsoluteTopYEdgeAt(0.0f) - 32 - 7 * rankVerticalDisplayIndex;
                        nameText.HorizontalAlignment = HorizontalAlignment.Left;
                        mHighScoreBoard.Add(nameText);

                        if (tempHighScore.rank % 2 == 1)
                        {
                            nameText.ColorOperation = ColorOperation.Modulate;
                        }
                        else
                        {
                            nameText.ColorOperation = ColorOperation.ColorTextureAlpha;
                            nameText.SetColor(Color.Black.ToVector3().X,
                                              Color.Black.ToVector3().Y,
                                              Color.Black.ToVector3().Z);
                        }

                    }

                    // Print out the new score in the correct position in the High Scores list
                    Text scoreText = new Text();
                    TextManager.AddText(scoreText, Layer);
                    scoreText.Font = mGlobalData.ArielSmall;
                    scoreText.SetPixelPerfectScale(SpriteManager.Camera);
                    scoreText.SetPixelPerfectScale(SpriteManager.Camera);
                    scoreText.ColorOperation = ColorOperation.InverseTexture;
                    scoreText.DisplayText = tempHighScore.playerScore.ToString();
                    scoreText.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(0.0f) - 32 - 7 * rankVerticalDisplayIndex;
                    scoreText.X = SpriteManager.Camera.X + 41;
                    scoreText.HorizontalAlignment = HorizontalAlignment.Right;
                    if (tempHighScore.rank % 2 == 1)
                    {
                        scoreText.ColorOperation = ColorOperation.Modulate;
                    }
                    else
                    {
                        scoreText.ColorOperation = ColorOperation.ColorTextureAlpha;
                        scoreText.SetColor(Color.Black.ToVector3().X,
                                           Color.Black.ToVector3().Y,
                                           Color.Black.ToVector3().Z);
                    }

                    mHighScoreBoard.Add(scoreText);

                    if (tempHighScore == mNewHighScore)
                    {
                        rankText.ColorOperation = ColorOperation.ColorTextureAlpha;
                        rankText.SetColor(Color.Red.ToVector3().X,
                                          Color.Red.ToVector3().Y,
                                          Color.Red.ToVector3().Z);
                        PlayerNameInputField.SetColor(Color.Red.ToVector3().X,
                                                      Color.Red.ToVector3().Y,
                                                      Color.Red.ToVector3().Z);
                        scoreText.ColorOperation = ColorOperation.ColorTextureAlpha;
                        scoreText.SetColor(Color.Red.ToVector3().X,
                                           Color.Red.ToVector3().Y,
                                           Color.Red.ToVector3().Z);
                    }
                    rankVerticalDisplayIndex++;
                }
            }

        }
        #endregion
        #region Removing
        #endregion
        #region Merging

        #endregion
        #region Copying

        #endregion
        #region Utilities
        private void UpdateCursor()
        {
            const int CursorFlashSpeed = 2;
            if (BlinkingCursor.Alpha == 0)
            {
                BlinkingCursor.AlphaRate = CursorFlashSpeed;
            }
            else if (BlinkingCursor.Alpha == 1)
            {
                BlinkingCursor.AlphaRate = -CursorFlashSpeed;
            }
            BlinkingCursor.X = BlinkingCursor.ScaleX + PlayerNameInputField.X + PlayerNameInputField.ScaleX * 2;
            BlinkingCursor.Y = PlayerNameInputField.Y;
        }
        #endregion
        #region Evaluation
        #endregion
    }
}
