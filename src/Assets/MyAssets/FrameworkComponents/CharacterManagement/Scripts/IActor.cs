using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Architecture;

namespace CharacterManagement
{
    /// <summary>
    /// Screen-placed character. Positions are screen percentages, measured left to right and top to
    /// bottom.
    /// </summary>
    public interface IActor
    {
        /// <summary>
        /// Set when the actor starts exiting. SignalCharacterAttention clears it again when the
        /// actor is brought back into focus.
        /// </summary>
        bool Leaving { get; set; }
        /// <summary>
        /// Raised when the off-screen exit motion ends. The manager removes and destroys the actor
        /// from this callback.
        /// </summary>
        Action OnActorLeavingAnimationFinished { get; set; }
        void FaceRight();
        void FaceLeft();
        bool IsCenterOfScreenToRightOfCharacter();
        bool IsCloserToLeft();
        bool IsFacingRight();


        void MoveHorizontalOffScreen(bool customSpeed = false, float speed = 5f, Action actionOnComplete = null);
        /// <summary>
        /// Percent defines how far across the screen it should go. left to right, 
        /// </summary>
        void MoveHorizontalTo(float percentLTR, bool customSpeed = false, float speed = 5f,
            Action actionOnComplete = null);

        /// <summary>
        /// Percent is defined from left to right, Top to bottom. 
        /// </summary>
        /// <param name="LTRpercentXandTTBpercentY"></param>
        /// <param name="speed"></param>
        /// <param name="actionOnComplete"></param>
        void MoveTo(Vector2 LTRpercentXandTTBpercentY, float speed = 5, Action actionOnComplete = null);

        /// <summary>
        /// The manager sets this false on every active actor before setting it true on one.
        /// </summary>
        void SetAttention(bool inAttention);

        void SetEmotion(string emotionName);
        void StopMoving();

        void SetPosition(float percent); //percent should be referenced left to right on the screen 

        string GetName();
    }

    public interface ICharacter : IId
    {
        string GetName();

        List<string> GetAliases();
    }
}
