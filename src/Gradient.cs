/*
 * UI mesh effect that colours each vertex by its height, from bottomColor at the lowest point to
 * topColor at the highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper helper)
    {
        if (!IsActive() || helper.currentVertCount == 0)
            return;

        List<UIVertex> vertexList = new List<UIVertex>();
        helper.GetUIVertexStream(vertexList);

        // Both bounds start at the first vertex, so checking each later vertex against only one of
        // them is enough.
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        for (int i = 1; i < vertexList.Count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        // Measured over the vertex stream, then applied to every vertex of the helper.
        float uiElementHeight = topY - bottomY;

        UIVertex vertex = new UIVertex();
        for (int i = 0; i < helper.currentVertCount; i++)
        {
            helper.PopulateUIVertex(ref vertex, i);
            // For bottom 0 and height 40, a vertex at y 10 gets 0.25 of the way from bottomColor
            // to topColor.
            vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
            helper.SetUIVertex(vertex, i);
        }
    }
}
