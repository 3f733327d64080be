/*
 * Drives one character portrait on a UI canvas. It swaps emotion sprites, dims or blurs the image
 * when the character lacks attention, flips the character by scale to face left or right, and
 * slides its RectTransform with a coroutine. Positions are given as screen percentages and turned
 * into anchored offsets from the screen center, so 50 percent is the middle. Awake must run first,
 * because it caches the RectTransform, Image and UIEffect that the other methods use. Moving steps
 * the position each frame and turns the character toward the center. It then fires OnMoveComplete
 * and, if the character ended off screen, OnActorLeavingAnimationFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using Architecture;
using Coffee.UIEffects;

namespace CharacterManagement
{
    public class Actor : MonoBehaviour, IActor, ICharacter
    {
        public Color characterAssociatedColor;
        public string Name;
        public Sprite characterWideTextChatIcon;
        public Sprite characterTextChatIcon;
        public bool Leaving { get; set; }

        private Action onActorLeavingAnimationFinished;
        /// <summary>
        /// Moving invokes this after a move that ends off screen, once OnMoveComplete has run.
        /// </summary>
        public Action OnActorLeavingAnimationFinished
        {
            get { return onActorLeavingAnimationFinished; }
            set { onActorLeavingAnimationFinished = value; }
        }

        /// <summary>
        /// Default speed for MoveHorizontalTo when customSpeed is false. With MoveTowards it is the
        /// distance covered per second. With useLerp it is the per-second factor of the remaining
        /// distance.
        /// </summary>
        public float moveSpeed = 5;
        /// <summary>
        /// Tween length for facing flips while on screen during a move. Flips made off screen are
        /// instant.
        /// </summary>
        public float faceingRotationDuration = 1f;
        public List<Sprite> emotionSprites;
        public bool isSpeaking = false;
        public bool hasAttention = false;
        public int lastSpokeAt = 0;
        public bool useLerp = false;
        /// <summary>
        /// When true, FaceRight inverts the requested direction, so sprites drawn facing left still
        /// end up facing the way that was asked for.
        /// </summary>
        public bool areSpritesFacingLeft = false;
        public RectTransform root;
        /// <summary>
        /// GetID and GetAliases delegate to this, so it must be assigned before they are called.
        /// </summary>
        public ICharacter stockCharacter;

        private Image characterImage;
        private UIEffect uiEffect;

        public Action OnMoveComplete;
        private Coroutine moving;
        public Action<string> OnEmotionChanged;

        private TweenerCore<Vector3, Vector3, VectorOptions> _facingTween;
        /// <summary>
        /// The setter kills any previous tween before storing the new one, so only the latest
        /// facing tween drives the scale. Moving depends on this, because it requests a facing
        /// change every frame.
        /// </summary>
        public TweenerCore<Vector3, Vector3, VectorOptions> FacingTween
        {
            get { return _facingTween; }
            set
            {
                if (_facingTween != null)
                {
                    _facingTween.Kill();
                }
                _facingTween = value;
            }
        }

        private Vector2 movingTargetPosition;

        /// <summary>
        /// Size of the anchor rectangle as fractions of the parent, for example 0.2 wide when
        /// anchors run from 0.4 to 0.6.
        /// </summary>
        public Vector2 anchorPadding
        {
            get { return root.anchorMax - root.anchorMin; }
        }

        private void Awake()
        {
            root = GetComponent<RectTransform>();
            characterImage = GetComponent<Image>();
            uiEffect = GetComponent<UIEffect>();
        }

        /// <summary>
        /// The Image color tints the sprite. White leaves it as drawn, and 100/255 grey darkens it
        /// for characters out of attention.
        /// </summary>
        public void SetColorAttention(bool inAttention)
        {
            Color newColor = Color.white;

            if (inAttention)
                newColor = Color.white;
            else
            {
                newColor = new Color(100 / 255f, 100 / 255f, 100 / 255f);
            }

            characterImage.color = newColor;
        }

        /// <summary>
        /// In Unity UI the last sibling draws on top of the others and the first draws behind them.
        /// </summary>
        public void SetSiblingOrderAttention(bool inAttention)
        {
            if (inAttention)
                gameObject.transform.SetAsLastSibling();
            else
            {
                gameObject.transform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// The UIEffect is only touched when the state changes. Factor 1 applies the full effect
        /// and blur when out of attention, and 0 removes them. hasAttention is updated in either
        /// case.
        /// </summary>
        public void SetAttention(bool inAttention)
        {
            if (inAttention != hasAttention)
            {
                if (!inAttention)
                {
                    uiEffect.effectFactor = 1f;
                    uiEffect.blurFactor = 1f;
                }
                else
                {
                    uiEffect.effectFactor = 0f;
                    uiEffect.blurFactor = 0f;
                }
            }

            hasAttention = inAttention;
        }

        /// <summary>
        /// The facing tween is killed first, so DOTween stops animating the scale of an object that
        /// is being destroyed.
        /// </summary>
        public void Destroy()
        {
            if (FacingTween != null)
            {
                FacingTween.Kill();
            }

            Destroy(gameObject);
        }

        public void FaceRight()
        {
            FaceRight(true);
        }

        public void FaceLeft()
        {
            FaceRight(false);
        }

        /// <summary>
        /// Resolves the direction, applying the areSpritesFacingLeft inversion, then flips. A
        /// duration of 0 flips instantly. FaceRight() and FaceLeft() use the 1 second default.
        /// </summary>
        public void FaceRight(bool right = true, float transitionDuration = 1)
        {
            if (areSpritesFacingLeft)
            {
                right = !right;
            }

            if (right)
            {
                FaceTransitionToRight(transitionDuration);
            }
            else
            {
                FaceTransitionToLeft(transitionDuration);
            }
        }

        /// <summary>
        /// With a duration, the scale x is tweened to exactly 1, dropping any other magnitude.
        /// Without one, the magnitude is kept and only the sign is set, so x of -0.8 becomes 0.8.
        /// </summary>
        private void FaceTransitionToRight(float transitionDuration = 0)
        {
            if (transitionDuration > 0)
            {
                FacingTween = transform.DOScale(new Vector3(1, characterImage.gameObject.transform.localScale.y),
                    transitionDuration);
            }
            else
            {
                characterImage.gameObject.transform.localScale = new Vector3(
                    Mathf.Abs(characterImage.gameObject.transform.localScale.x),
                    characterImage.gameObject.transform.localScale.y);
            }
        }

        /// <summary>
        /// Mirror of FaceTransitionToRight: it tweens x to -1, or instantly forces x negative while
        /// keeping its magnitude.
        /// </summary>
        public void FaceTransitionToLeft(float transitionDuration = 1)
        {
            if (transitionDuration > 0)
            {
                FacingTween = transform.DOScale(new Vector3(-1, characterImage.gameObject.transform.localScale.y),
                    transitionDuration);
            }
            else
            {
                characterImage.gameObject.transform.localScale = new Vector3(
                    -Mathf.Abs(characterImage.gameObject.transform.localScale.x),
                    characterImage.gameObject.transform.localScale.y);
            }
        }

        /// <summary>
        /// Takes the first sprite, in list order, whose name contains emotionName, ignoring case,
        /// so "sad" matches "Sad_01". With no match the sprite stays as it was, but
        /// OnEmotionChanged still fires.
        /// </summary>
        public virtual void SetEmotion(string emotionName)
        {
            Sprite foundEmotion = emotionSprites.FirstOrDefault(x =>
                x.name.ToLowerInvariant().Contains(emotionName.ToLowerInvariant()));

            if (foundEmotion != null)
            {
                characterImage.sprite = foundEmotion;
            }

            OnEmotionChanged?.Invoke(emotionName);
        }

        public void SetPosition(float percent)
        {
            SetPosition(percent, 50);
        }

        /// <summary>
        /// The percentage becomes an offset from the center: on a 1000 px screen, 75 gives 10 × 25
        /// = 250. The vertical offset is always set to 0.
        /// </summary>
        public void SetPosition(float percentLTR, float percentTTB = 50)
        {
            float x = Screen.width / 100f * (percentLTR - 50);

            root.anchoredPosition = new Vector2(x, 0);
        }

        /// <summary>
        /// Sets the raw anchored offset with no percentage conversion.
        /// </summary>
        public void SetPosition(Vector2 target)
        {
            root.anchoredPosition = target;
        }

        /// <summary>
        /// Leaves by the nearer edge. -30 and 130 both lie outside 0 to 100, so MoveHorizontalTo
        /// also doubles their offsets.
        /// </summary>
        public void MoveHorizontalOffScreen(bool customSpeed = false, float speed = 5, Action actionOnComplete = null)
        {
            if (IsCloserToLeft())
            {
                MoveHorizontalTo(-30, customSpeed, speed, actionOnComplete);
            }
            else
            {
                MoveHorizontalTo(130, customSpeed, speed, actionOnComplete);
            }
        }

        /// <summary>
        /// Example on a 1000 px screen: -30 gives x = -300 and targetX = -(500 + 300) = -800. The
        /// absolute value exceeds 500, so the target doubles to -1600. 130 gives 800, which doubles
        /// to 1600.
        /// </summary>
        public void MoveHorizontalTo(float percentLTR, bool customSpeed = false, float speed = 5,
            Action actionOnComplete = null)
        {
            double targetX;
            double x = Screen.width / 100d * percentLTR;

            if (percentLTR < 50)
                targetX = -(Screen.width / 2 - x);
            else
                targetX = x - Screen.width / 2;

            // Screen.width / 2 is integer division, so on odd widths the bound rounds down.
            if (Mathf.Abs((float) targetX) > Screen.width / 2) // if out of screen bounds double
                targetX *= 2;

            // Stops any running move first, so only one Moving coroutine runs and OnMoveComplete
            // belongs to this move.
            StopMoving();

            OnMoveComplete = actionOnComplete;

            // Only x changes. y keeps the previous target's y, and Moving moves toward that as
            // well.
            movingTargetPosition.x = (float) targetX;
            moving = StartCoroutine(Moving(customSpeed ? speed : moveSpeed));
        }

        /// <summary>
        /// Percentages become center offsets, with y flipped because screen y grows downward in
        /// percent. On 1000×800, (25, 25) gives x = 250 - 500 = -250 and y = 400 - 200 = 200.
        /// </summary>
        public void MoveTo(Vector2 LTRpercentXandTTBpercentY, float speed = 5,
            Action actionOnComplete = null)
        {
            StopMoving();
            OnMoveComplete = actionOnComplete;
            movingTargetPosition = new Vector2(Screen.width / 100f * LTRpercentXandTTBpercentY.x - Screen.width / 2f,
                Screen.height / 2f - Screen.height / 100f * LTRpercentXandTTBpercentY.y);
            moving = StartCoroutine(Moving(speed));
        }

        internal bool IsLeaving()
        {
            return Leaving;
        }

        /// <summary>
        /// Treats the anchored position as an offset from the screen center. Anything beyond half
        /// the width or half the height counts as off screen, while a value exactly at the half
        /// counts as on.
        /// </summary>
        internal bool IsOnScreen()
        {
            if (Mathf.Abs(root.anchoredPosition.x) > Screen.width / 2 ||
                Mathf.Abs(root.anchoredPosition.y) > Screen.height / 2)
                return false;

            return true;
        }

        /// <summary>
        /// Safe to call when nothing is moving. Clearing the handle makes IsMoving false.
        /// </summary>
        public void StopMoving()
        {
            if (IsMoving())
            {
                StopCoroutine(moving);
            }

            moving = null;
        }

        /// <summary>
        /// Runs once per frame until within 15 units of movingTargetPosition. Each frame it also
        /// turns the character toward the center.
        /// </summary>
        private IEnumerator Moving(float speed)
        {
            while (Vector2.Distance(root.anchoredPosition, movingTargetPosition) > 15)
            {
                // Lerp covers a fraction of the remaining distance and slows near the end.
                // MoveTowards covers a fixed distance per second.
                if (useLerp)
                    root.anchoredPosition =
                        Vector2.Lerp(root.anchoredPosition, movingTargetPosition, Time.deltaTime * speed);
                else
                {
                    root.anchoredPosition =
                        Vector2.MoveTowards(root.anchoredPosition, movingTargetPosition, Time.deltaTime * speed);
                }

                //if the actor is on the screen. invert the face rotation speed so it turns slowly when on screen
                //and fast when off screen
                float faceRotationInverted = IsOnScreen() ? faceingRotationDuration : 0;

                if (IsCloserToLeft())
                    FaceRight(true, faceRotationInverted);
                else
                    FaceRight(false, faceRotationInverted);

                yield return new WaitForEndOfFrame();
            }

            // Completion fires before the leaving check, so both callbacks can run for a move that
            // ends off screen.
            OnMoveComplete?.Invoke();

            if (!IsOnScreen())
            {
                OnActorLeavingAnimationFinished?.Invoke();
            }

            // Clears the coroutine handle, so a later StopMoving or move sees nothing running.
            StopMoving();
        }

        public bool IsCenterOfScreenToRightOfCharacter()
        {
            return root.anchoredPosition.x < 0;
        }

        /// <summary>
        /// The left half is any negative x. Exactly 0 counts as the right half.
        /// </summary>
        public bool IsCloserToLeft()
        {
            if (root.anchoredPosition.x < 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the raw scale sign, without adjusting for areSpritesFacingLeft.
        /// </summary>
        public bool IsFacingRight()
        {
            return transform.localScale.x > 0;
        }

        private bool IsMoving()
        {
            return moving != null;
        }

        public string GetName()
        {
            return Name;
        }

        public string GetID()
        {
            return stockCharacter.GetID();
        }

        public List<string> GetAliases()
        {
            return stockCharacter.GetAliases();
        }
    }

    /// <summary>
    /// Pairs a character reference with a display name. BaseCharacterManager matches these by
    /// reference, not by ID.
    /// </summary>
    public class NameOverride
    {
        public ICharacter _character;
        public string newName;
    }
}
