/*
 * Shows one scratch-card cell. Assigning a ScratchCardNumberVO to the write-only Data property
 * fills the number, prize value and prize type labels and switches between the coin and cash icons
 * by prize type. The four hidden materials are not set in the inspector;
 * ViewScratchCard3of6Controller.ApplyTheme sets three of them on the template before it is cloned,
 * and Instantiate carries them to each clone.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Altetia.Core;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class ScratchCardNumber : KMonoBehaviour
    {
        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public TextMeshProUGUI NumberTxt;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public GameObject IconCoin;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public GameObject IconCash;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public Image ImageCash;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public TextMeshProUGUI PrizeValueTxt;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public TextMeshProUGUI PrizeTypeTxt;

        [SerializeField] [SuppressMessage( "ReSharper", "InconsistentNaming" )] public ParticleSystem Particles;

        [HideInInspector] [SerializeField] public Material PrizeValueLabelMaterialCash;

        [HideInInspector] [SerializeField] public Material PrizeValueLabelMaterialTokens;

        [HideInInspector] [SerializeField] public Material PrizeNumberLabelMaterial;

        [HideInInspector] [SerializeField] public Material PrizeTypeLabelMaterial;

        private RectTransform m_RectTransform;

        /// <summary>
        /// Write-only: setting it redraws the cell at once, and the VO itself is not kept.
        /// </summary>
        public ScratchCardNumberVO Data
        {
            set
            {
                UpdateData(value);
            }
        }

        public RectTransform rectTransform
        {
            get
            {
                // Cached on first use, so GetComponent runs only while the cache is empty.
                if (m_RectTransform == null)
                {
                    m_RectTransform = GetComponent<RectTransform>();
                }

                return m_RectTransform;
            }
        }

        private void UpdateData(ScratchCardNumberVO _data)
        {
            var mat = default(Material);
            var typeValue = string.Empty;
            var numberValue = string.Empty;

            // PrizeType 2 shows as cash and 1 as tokens; any other value throws before any label
            // changes, leaving the cell as it was.
            switch (_data.PrizeType)
            {
                case 2:
                    mat = PrizeValueLabelMaterialCash;
                    typeValue = "Dollars";
                    // Example: a PrizeValue of 50 shows "$50", with "Dollars" as the type label.
                    numberValue = $"${_data.PrizeValue.ToString()}";
                    if ( IconCoin != null )
                    {
                        IconCoin.SetActive( false );
                    }

                    if ( IconCash != null )
                    {
                        IconCash.SetActive( true );

                        var texture = AppContent.Instance.IWECashImage;
                        // The cash picture is replaced only for winning cells and only when the
                        // app content supplies a texture; other cells keep their current sprite.
                        // Each replacement creates a new Sprite covering the whole texture with a
                        // centred pivot.
                        if ( _data.IsWinner && ImageCash != null && texture != null )
                        {
                            ImageCash.sprite = Sprite.Create( texture, new Rect( 0, 0, texture.width, texture.height ), new Vector2( 0.5f, 0.5f ) );
                        }
                    }

                    break;

                case 1:
                    mat = PrizeValueLabelMaterialTokens;
                    typeValue = "Tokens";
                    numberValue = _data.PrizeValue.ToString();
                    if ( IconCoin != null )
                    {
                        IconCoin.SetActive( true );
                    }
                    if ( IconCash != null )
                    {
                        IconCash.SetActive( false );
                    }
                    break;

                default:
                    throw new NotImplementedException();
            }

            if ( NumberTxt != null )
            {
                NumberTxt.text = _data.Number.ToString();
                // The number label always gets PrizeNumberLabelMaterial; the value label gets the
                // cash or tokens material chosen above.
                NumberTxt.fontSharedMaterial = PrizeNumberLabelMaterial;
            }

            if ( PrizeValueTxt != null )
            {
                PrizeValueTxt.text = numberValue;
                PrizeValueTxt.fontSharedMaterial = mat;
            }

            if ( PrizeTypeTxt != null )
            {
                PrizeTypeTxt.text = typeValue;
                PrizeTypeTxt.fontSharedMaterial = PrizeTypeLabelMaterial;
            }
        }
    }
}
