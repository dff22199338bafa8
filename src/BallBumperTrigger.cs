/*
 * Sizes a 2D collider to fit a UI image for one of three bumper kinds, then reacts to hits with a
 * sound, a glow flash and a short DOTween animation. Awake fits the collider once. Each collision
 * then runs the branch for the configured kind. Bumper and Star animations bring the glow back to
 * half alpha when their tween pair finishes. A Target keeps full glow until OnCollisionExit2D
 * fades it. m_GlowColor caches the glow colour so SetGlowAlpha changes only its alpha.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Altetia.Core;
using DG.Tweening;
using DRAVAVAN.Lotto;

public class BallBumperTrigger : KMonoBehaviour
{
    private const float BUMPER_ANIM_SPEED = .05f;

    [Header("Images")]
    [SerializeField]
    Image BumperImage;
    [SerializeField]
    Image BumperGlow;

    [Header("Bumper Options")]
    [SerializeField]
    BumperType m_BumperType;
    [SerializeField]
    bool ShouldSpin;

    [Header("Collider")]
    [SerializeField]
    Collider2D BumperCollider;
    [SerializeField]
    float ColliderOffset;
    [SerializeField]
    float ColliderWidth;
    [SerializeField]
    bool UseAxisX;

    Vector3 m_OriginPosition;
    Color m_GlowColor;

    public override void Awake()
	{
        base.Awake();

        // Captured before any tween runs; the Bumper animation always returns here, so repeated
        // hits do not drift the object.
        m_OriginPosition = transform.localPosition;
        m_GlowColor = BumperGlow.color;

        if(m_BumperType == BumperType.Bumper)
        {
            // For the Bumper kind the assigned collider must be a BoxCollider2D; otherwise the
            // cast throws InvalidCastException.
            var tempBumperCollider = (BoxCollider2D)BumperCollider;

            // Only the dimension on the chosen axis is divided by ColliderWidth. For example, a
            // 200 by 80 image with UseAxisX and ColliderWidth 4 gives a 50 by 80 box.
            float boundsSizeWidth = UseAxisX ? BumperImage.rectTransform.rect.width / ColliderWidth : BumperImage.rectTransform.rect.width;
            float boundsSizeHeight = !UseAxisX ? BumperImage.rectTransform.rect.height / ColliderWidth : BumperImage.rectTransform.rect.height;

            tempBumperCollider.size = new Vector2(boundsSizeWidth, boundsSizeHeight);

            // The offset moves the box along that same axis as a fraction of its reduced size. For
            // example, size.x 50 with ColliderOffset 0.5 gives an offset of (25, 0).
            float tempOffsetX = UseAxisX ? tempBumperCollider.size.x * ColliderOffset : 0;
            float tempOffsetY = !UseAxisX ? tempBumperCollider.size.y * ColliderOffset : 0;

            tempBumperCollider.offset = new Vector2(tempOffsetX, tempOffsetY);
           

        } else if(m_BumperType == BumperType.Star)
        {
            var tempBumperCollider = (CircleCollider2D)BumperCollider;

            // The radius works out to (width + height) / 6, a third of the mean dimension. For
            // example, a 90 by 60 image gives 150, then 75, then a radius of 25.
            float boundsSize = BumperImage.rectTransform.rect.width + BumperImage.rectTransform.rect.height;
            float halfBoundsSize = boundsSize / 2;

            tempBumperCollider.radius = halfBoundsSize / 3;

        } else if (m_BumperType == BumperType.Target)
        {
            var tempBumperCollider = (BoxCollider2D)BumperCollider;

            // The target box is padded 10 units beyond the image in each dimension.
            tempBumperCollider.size = new Vector2(BumperImage.rectTransform.rect.width + 10, BumperImage.rectTransform.rect.height + 10);
        }
    }

    void Update()
    {
        if(ShouldSpin)
        {
            // Turns 1.5 degrees per frame, so the spin speed depends on frame rate.
            transform.Rotate(0, 0, 1.5f);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(m_BumperType == BumperType.Bumper)
        {
            AppContent.Instance.AudioManager.Play("LBBUMPER1.wav");

            SetGlowAlpha(1f);

            // Direction runs from the other body's position to the first contact point. Scaled by
            // 10, it is added to the stored origin rather than the current position.
            Vector3 tempTargetBumperPosition = collision.contacts[0].point;
            Vector3 bumperDirection = tempTargetBumperPosition - collision.transform.position;
            Vector3 targetPosition = m_OriginPosition + (bumperDirection * 10);


            // Cancels any push still running, so a new hit restarts the move instead of stacking
            // tweens.
            transform.DOKill();

            transform.DOLocalMove(targetPosition, BUMPER_ANIM_SPEED).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOLocalMove(m_OriginPosition, BUMPER_ANIM_SPEED).SetEase(Ease.Linear).OnComplete(() =>
                {
                    SetGlowAlpha(.5f);
                });
            });

        } else if(m_BumperType == BumperType.Star)
        {
            string[] tempStarNoises = { "LBBUMPER2.wav", "LBBUMPER3.wav" };
            // Unity's integer Random.Range excludes its maximum, so the index is 0 or 1.
            int randomStarNoiseIndex = UnityEngine.Random.Range(0, tempStarNoises.Length);

            AppContent.Instance.AudioManager.Play(tempStarNoises[randomStarNoiseIndex]);

            SetGlowAlpha(1f);

            transform.DOKill();

            transform.DOScale(1.2f, BUMPER_ANIM_SPEED).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOScale(1, BUMPER_ANIM_SPEED).SetEase(Ease.Linear).OnComplete(() =>
                {
                    SetGlowAlpha(.5f);
                });
            });

        } else if (m_BumperType == BumperType.Target)
        {
            AppContent.Instance.AudioManager.Play("LBBALL1.wav");

            // Kills a pending exit fade so it cannot dim the glow while the ball is still in
            // contact.
            BumperGlow.DOKill();

            SetGlowAlpha(1f);
        }

    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if(m_BumperType == BumperType.Target)
        {
            BumperGlow.DOKill();

            // Waits 0.1 s, then fades to half alpha over 0.1 s.
            BumperGlow.DOFade(.5f, .1f).SetDelay(.1f);
        }
    }

    void SetGlowAlpha(float alpha)
    {
        // Color is a struct, so the cached copy is edited and then assigned back whole.
        m_GlowColor.a = alpha;
        BumperGlow.color = m_GlowColor;
    }
    
    protected override void DisposeSelf()
    {
        // Stops tweens on both targets so none keep animating this object after it is disposed.
        transform.DOKill();
        BumperGlow.DOKill();

        base.DisposeSelf();
    }

    public enum BumperType
    {
        Bumper,
        Star,
        Target
    }
}
