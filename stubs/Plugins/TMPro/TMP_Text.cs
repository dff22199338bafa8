// Stand-in for TextMeshPro's TMP_Text, TextAlignmentOptions, TMP_Asset and TMP_FontAsset: the text a label holds, with an estimated layout.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	/// <summary>
	/// Horizontal (Left, Right) and vertical (Top, Bottom) placement of the text in its rect;
	/// the values are TextMeshPro's bit flags.
	/// </summary>
	public enum TextAlignmentOptions
	{
		TopLeft = 0x101,
		TopRight = 0x104,
		Left = 0x201,
		Right = 0x204,
		BottomLeft = 0x401,
		BottomRight = 0x404
	}

	/// <summary>
	/// A TextMeshPro asset; a plain engine object here, as the engine holds no ScriptableObject.
	/// </summary>
	public abstract class TMP_Asset : UnityEngine.Object
	{
	}

	/// <summary>
	/// A font; blank, as nothing is drawn.
	/// </summary>
	public class TMP_FontAsset : TMP_Asset
	{
	}

	/// <summary>
	/// A text label. It holds its text, colours, size, material and alignment; its mesh is not
	/// built, so bounds and the rendered size are estimated: each character (rich-text tags left
	/// out) half the font size wide, each line the font size high, placed in the rect by the
	/// alignment.
	/// </summary>
	public abstract class TMP_Text : MaskableGraphic
	{
		private static readonly Regex sz_RichTextTags = new Regex("<[^<>]*>");

		[SerializeField]
		protected string m_text = string.Empty;

		[SerializeField]
		protected float m_fontSize = 36f;

		[SerializeField]
		protected Color32 m_faceColor = new Color32(255, 255, 255, 255);

		[SerializeField]
		protected Material m_sharedMaterial;

		[SerializeField]
		protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;

		private bool m_LayoutDirty = true;
		private Bounds m_Bounds;

		public virtual string text
		{
			get { return m_text; }
			set
			{
				m_text = value;
				SetLayoutDirty();
			}
		}

		public float fontSize
		{
			get { return m_fontSize; }
			set
			{
				m_fontSize = value;
				SetLayoutDirty();
			}
		}

		public Color32 faceColor
		{
			get { return m_faceColor; }
			set
			{
				m_faceColor = value;
				SetVerticesDirty();
			}
		}

		public Material fontSharedMaterial
		{
			get { return m_sharedMaterial; }
			set
			{
				m_sharedMaterial = value;
				SetVerticesDirty();
			}
		}

		public TextAlignmentOptions alignment
		{
			get { return m_textAlignment; }
			set
			{
				m_textAlignment = value;
				SetLayoutDirty();
			}
		}

		/// <summary>The text's extent in local space.</summary>
		public Bounds bounds
		{
			get
			{
				UpdateLayout();
				return m_Bounds;
			}
		}

		public float renderedWidth
		{
			get { return bounds.size.x; }
		}

		public float renderedHeight
		{
			get { return bounds.size.y; }
		}

		/// <summary>World units per point of font size: 1 on a canvas (pixels).</summary>
		protected virtual float unitsPerPoint
		{
			get { return 1f; }
		}

		/// <summary>Lays the text out now, so bounds match the current text.</summary>
		public void ForceMeshUpdate()
		{
			SetLayoutDirty();
			UpdateLayout();
		}

		private void SetLayoutDirty()
		{
			m_LayoutDirty = true;
			SetVerticesDirty();
		}

		private void UpdateLayout()
		{
			if (!m_LayoutDirty)
			{
				return;
			}
			m_LayoutDirty = false;
			string[] lines = sz_RichTextTags.Replace(m_text ?? string.Empty, string.Empty).Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Math.Max(longest, line.Length);
			}
			float width = longest * m_fontSize * 0.5f * unitsPerPoint;
			float height = longest > 0 ? lines.Length * m_fontSize * unitsPerPoint : 0f;
			Rect area = rectTransform.rect;
			int horizontal = (int)m_textAlignment & 0xFF;
			int vertical = (int)m_textAlignment >> 8;
			float x = horizontal == 0x1 ? area.xMin + width * 0.5f : (horizontal == 0x4 ? area.xMax - width * 0.5f : area.center.x);
			float y = vertical == 0x1 ? area.yMax - height * 0.5f : (vertical == 0x4 ? area.yMin + height * 0.5f : area.center.y);
			m_Bounds = new Bounds(new Vector3(x, y, 0f), new Vector3(width, height, 0f));
		}
	}

	/// <summary>
	/// A text in the world, drawn by its Renderer; its font size counts a tenth of a world unit
	/// per point. A rect left at the UI default size gets the world text's default, 20 by 5.
	/// </summary>
	[RequireComponent(typeof(Renderer))]
	public class TextMeshPro : TMP_Text
	{
		protected override void Awake()
		{
			base.Awake();
			if (rectTransform.sizeDelta == new Vector2(100f, 100f))
			{
				rectTransform.sizeDelta = new Vector2(20f, 5f);
			}
		}

		protected override float unitsPerPoint
		{
			get { return 0.1f; }
		}
	}

	/// <summary>
	/// A text on a UI canvas.
	/// </summary>
	public class TextMeshProUGUI : TMP_Text
	{
	}
}
