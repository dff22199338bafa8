// Stand-in for 2D Toolkit's tk2dTextMesh: a text drawn with a bitmap font, here with an estimated size.
using System;
using UnityEngine;

/// <summary>
/// A text anchored at its lower left corner. Its font is blank: each line is LINE_HEIGHT world
/// units high and each character half as wide, times the mesh's own scale. The mesh is not built,
/// so Commit has nothing to apply.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	/// <summary>A 32 pixel line at 100 pixels per world unit.</summary>
	private const float LINE_HEIGHT = 0.32f;

	[SerializeField]
	private string _text = string.Empty;

	[SerializeField]
	private Vector3 _scale = Vector3.one;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public void Commit()
	{
	}

	/// <summary>The local bounds _text would have in this mesh at its current scale.</summary>
	public Bounds GetEstimatedMeshBoundsForString(string _text)
	{
		string[] lines = (_text ?? string.Empty).Split('\n');
		int longest = 0;
		foreach (string line in lines)
		{
			longest = Math.Max(longest, line.Length);
		}
		float width = longest * LINE_HEIGHT * 0.5f * _scale.x;
		float height = longest > 0 ? lines.Length * LINE_HEIGHT * _scale.y : 0f;
		return new Bounds(new Vector3(width * 0.5f, height * 0.5f, 0f), new Vector3(Math.Abs(width), Math.Abs(height), 0f));
	}
}
