// Stand-in of the Unity engine written for this project: UnityEngine.U2D.SpriteAtlas. A loaded atlas
// is a blank object; each sprite asked for is a blank sprite of that name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name)
        {
            return (Sprite)Resources.Blank(typeof(Sprite), name);
        }
    }
}
