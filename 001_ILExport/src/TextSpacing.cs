/*
 * Widens the letter spacing of a UI Text by shifting vertices in its mesh. ModifyMesh splits the
 * text on newlines into Line ranges over the triangle stream. It then moves every character quad
 * right by _textSpacing times its position in its line, so the first character of each line stays
 * put. Moved vertices are written back through VertexHelper.SetUIVertex, which needs stream
 * indices converted to quad vertex indices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>设置Text间间距的脚本</summary>
[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1.0f;

    public override void ModifyMesh(VertexHelper vh)
    {
        if(!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        else
        {
            Text text = GetComponent<Text>();
            if(text == null)
            {
                Debug.LogError("Missing Text component");
            }
            else
            {
                List<UIVertex> verts = new List<UIVertex>();
                vh.GetUIVertexStream(verts);        //　获取该Text的三角形顶点流
                int vertLength = vh.currentIndexCount;

                //　输入的字符按\n换行符逐行分割并记录每一行的字符长度，并将该长度转换成一个Line结构体：该结构体包含每一行的每个字符四边形的放置起始顶点索引和终止顶点索引
                string[] lineTexts = text.text.Split('\n');
                Line[] lines = new Line[lineTexts.Length];

                for(int i = 0; i < lines.Length; ++i)
                {
                    if(i == 0)
                    {
                        // Every line except the last counts one extra character for its newline,
                        // so the next line's range starts after that character's six vertices. The
                        // first line always takes this extra one, and indices past the stream end
                        // are skipped below.
                        lines[i] = new Line(0, lineTexts[i].Length + 1);
                    }
                    else if(i > 0 && i < lines.Length - 1)
                    {
                        lines[i] = new Line(lines[i - 1].EndVertexIndex + 1, lineTexts[i].Length + 1);
                    }
                    else
                    {
                        lines[i] = new Line(lines[i - 1].EndVertexIndex + 1, lineTexts[i].Length);
                    }
                }

                for(int i = 0; i < lines.Length; ++i)
                {
                    for(int j = lines[i].StartVertexIndex + 6; j <= lines[i].EndVertexIndex; ++j)      //　每一行的非第一个四边形
                    {
                        //　跳过超出顶点流范围的索引
                        if((j < 0) || (j >= verts.Count))
                        {
                            continue;
                        }
                        else
                        {
                            UIVertex finalPoint = verts[j];
                            // Integer division gives the character's index in its line; for
                            // example, j = start + 14 is character 2 and moves by 2 ×
                            // _textSpacing.
                            finalPoint.position += new Vector3(_textSpacing * ((j - lines[i].StartVertexIndex) / 6), 0, 0);
                            verts[j] = finalPoint;

                            //　一个四边形由两个三角形组成，(0,1,2)是其中一个三角形，(3,4,5)是另一个三角形，顶点流索引除以6得到第几个四边形
                            if(j % 6 <= 2)
                            {
                                // Stream vertices 0–2 map directly onto quad vertices 0–2; for
                                // example, j = 8 is quad 1, vertex 2, which is VertexHelper index
                                // 6.
                                vh.SetUIVertex(finalPoint, j / 6 * 4 + j % 6);
                            }

                            //　顶点流中的第4号顶点对应四边形的第3号顶点
                            if(j % 6 == 4)
                            {
                                // For example, j = 10 is quad 1, stream vertex 4, and it writes
                                // index 1 × 4 + 4 - 1 = 7.
                                vh.SetUIVertex(finalPoint, j / 6 * 4 + j % 6 - 1);
                            }
                        }


                    }

                }
            }
        }
    }
}
