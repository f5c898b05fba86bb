/// <summary>一行文字在顶点流中的起始、终止顶点索引，每个字符占6个顶点</summary>
public class Line
{
    private int _startVertexIndex = 0;
    private int _endVertexIndex = 0;
    private int _vertexCount = 0;

    public int StartVertexIndex
    {
        get
        {
            return _startVertexIndex;
        }
    }

    public int EndVertexIndex
    {
        get
        {
            return _endVertexIndex;
        }
    }

    public int VertexCount
    {
        get
        {
            return _vertexCount;
        }
    }

    /// <summary>
    /// length counts characters, not vertices.
    /// </summary>
    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        // Each character takes 6 vertices, so a line starting at 12 with 3 characters ends at 12 +
        // 18 - 1 = 29, inclusive.
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }
}
