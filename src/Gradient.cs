/*
 * A UI mesh effect that tints each vertex from bottomColor at the lowest y to topColor at the
 * highest. ModifyMesh copies the vertex stream, recolours it in ModifyVertices and rebuilds the
 * mesh as a triangle stream.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!base.IsActive())
		{
			return;
		}
		List<UIVertex> list = new List<UIVertex>();
		vh.GetUIVertexStream(list);
		this.ModifyVertices(list);
		vh.Clear();
		vh.AddUIVertexTriangleStream(list);
	}
	public void ModifyVertices(List<UIVertex> vertexList)
	{
		int count = vertexList.Count;
		if (count == 0)
		{
			return;
		}
		float bottom = vertexList[0].position.y;
		float top = vertexList[0].position.y;
		// Both bounds start at vertex 0, so a y above top can never also be below bottom, and the
		// else-if still finds both extremes.
		for (int i = 1; i < count; i++)
		{
			float y = vertexList[i].position.y;
			if (y > top)
			{
				top = y;
			}
			else if (y < bottom)
			{
				bottom = y;
			}
		}
		float d = top - bottom;
		for (int j = 0; j < count; j++)
		{
			UIVertex uivertex = vertexList[j];
			// Uses normalised height: with bottom 0 and top 40, a vertex at y 10 gets t 0.25, a
			// quarter of the way from bottomColor to topColor.
			uivertex.color = Color32.Lerp(this.bottomColor, this.topColor, (uivertex.position.y - bottom) / d);
			vertexList[j] = uivertex;
		}
	}
}
