// Stand-in for the FlatRedBall engine (not rebuilt): sprites, sprite frames and their blank
// placeholder animation chains. Nothing is drawn; alpha fades and animation frames advance.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Math;

namespace FlatRedBall
{
    public class Sprite : PositionedObject
    {
        #region Fields

        AnimationChainList mAnimationChains = new AnimationChainList();
        AnimationChain mCurrentChain;
        int mCurrentFrameIndex;
        float mTimeIntoFrame;
        float mAlpha = 1;

        #endregion

        #region Properties

        public float PixelSize { get; set; }
        public bool Visible { get; set; } = true;
        public float Alpha { get { return mAlpha; } set { mAlpha = Graphics.Fading.Clamp(value); } }
        public float AlphaRate { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public Texture2D Texture { get; set; }
        public bool FlipHorizontal { get; set; }
        public bool UseAnimationRelativePosition { get; set; }
        public bool Animate { get; set; }
        public bool JustCycled { get; private set; }
        public AnimationChainList AnimationChains { get { return mAnimationChains; } }
        public AnimationChain CurrentChain { get { return mCurrentChain; } }

        /// <summary>Asking for the chain that already plays leaves it where it is.</summary>
        public string CurrentChainName
        {
            get { return mCurrentChain == null ? null : mCurrentChain.Name; }
            set
            {
                if (mCurrentChain == null || mCurrentChain.Name != value)
                {
                    SetAnimationChain(mAnimationChains[value]);
                }
            }
        }

        public int CurrentFrameIndex
        {
            get { return mCurrentFrameIndex; }
            set { mCurrentFrameIndex = value; mTimeIntoFrame = 0; }
        }

        #endregion

        #region Methods

        public void SetAnimationChain(AnimationChain chain)
        {
            mCurrentChain = chain;
            CurrentFrameIndex = 0;
        }

        public Sprite Clone()
        {
            Sprite clone = CloneUnattached<Sprite>();
            clone.mAnimationChains = new AnimationChainList();
            clone.mAnimationChains.AddRange(mAnimationChains);
            return clone;
        }

        internal override void TimedActivity(float seconds)
        {
            base.TimedActivity(seconds);
            Alpha += AlphaRate * seconds;
            JustCycled = false;
            if (Animate && mCurrentChain != null && mCurrentChain.Count > 0)
            {
                mTimeIntoFrame += seconds;
                while (mTimeIntoFrame >= mCurrentChain.FrameLength)
                {
                    mTimeIntoFrame -= mCurrentChain.FrameLength;
                    mCurrentFrameIndex++;
                    if (mCurrentFrameIndex >= mCurrentChain.Count)
                    {
                        mCurrentFrameIndex = 0;
                        JustCycled = true;
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>The sprites of a scene.</summary>
    public class SpriteList : PositionedObjectList<Sprite>
    {
    }
}

namespace FlatRedBall.ManagedSpriteGroups
{
    public class SpriteFrame : PositionedObject
    {
        float mAlpha = 1;

        public float Alpha { get { return mAlpha; } set { mAlpha = Graphics.Fading.Clamp(value); } }
        public float AlphaRate { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public float PixelSize { get; set; }

        public SpriteFrame Clone()
        {
            return CloneUnattached<SpriteFrame>();
        }

        internal override void TimedActivity(float seconds)
        {
            base.TimedActivity(seconds);
            Alpha += AlphaRate * seconds;
        }
    }
}

namespace FlatRedBall.Graphics.Animation
{
    /// <summary>A blank placeholder chain: four frames of 0.1 s and no art.</summary>
    public class AnimationChain
    {
        internal AnimationChain(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
        internal float FrameLength { get { return 0.1f; } }
        public int Count { get { return 4; } }
    }

    /// <summary>A chain that is asked for and missing is added as a blank placeholder.</summary>
    public class AnimationChainList : List<AnimationChain>
    {
        public AnimationChain this[string name]
        {
            get
            {
                // A missing name makes a blank four-frame chain and adds it to the list.
                // FlatRedBall's AnimationChainList returns null for a name it does not hold.
                // Because of this, a CurrentChainName set in this stub never fails.
                AnimationChain chain = Find(c => c.Name == name);
                if (chain == null)
                {
                    chain = new AnimationChain(name);
                    Add(chain);
                }
                return chain;
            }
        }

        public new AnimationChain this[int index]
        {
            get
            {
                // An index past the end pads the list with blank chains named "Chain" plus their
                // position, so index 2 on an empty list adds Chain0, Chain1 and Chain2.
                // FlatRedBall's list, being a List<AnimationChain>, throws
                // ArgumentOutOfRangeException instead.
                while (Count <= index)
                {
                    Add(new AnimationChain("Chain" + Count));
                }
                return base[index];
            }
        }
    }
}
