/*
 * Holds a mesh model's sid, type, width and height, set once by the constructor and read through
 * get-only properties.
 */
using System;
public class MapMeshModel{
	int sid;
	byte width,height;
	byte type;
	public MapMeshModel (int sid,byte type, byte width, byte height)
	{
		this.sid = sid;
		this.type = type;
		this.width = width;
		this.height = height;
	}
	public int Sid{
		get{
			return sid;
		}
	}
	public byte Width{
		get{
			return width;
		}
	}
	public byte Height{
		get{
			return height;
		}
	}
	public byte Type { get => type;  }
}
