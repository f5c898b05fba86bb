/*
 * Keeps an ordered list of star items and, through Count, shows the first Count of them while
 * hiding the rest.
 */
using System;
using System.Collections.Generic;

public class StarLevelGroup
{
    public System.Action<byte> menuStateEvent;

    private int count;
    private List<StarLevelItem> menuList;

    public StarLevelGroup()
    {
        menuList = new List<StarLevelItem>();
    }

    public void Add(StarLevelItem btn)
    {
        // A new item starts shown whatever Count is, until Count is set again.
        btn.SetState(true);
        menuList.Add(btn);
    }

    public int Count
    {
        get { return count; }

        set
        {
            // Count is capped at the item count. With 5 items, setting 7 stores 5 and shows all of
            // them, while a negative value hides every item.
            count = value > menuList.Count ? menuList.Count : value;

            for (int i = 0; i < menuList.Count; i++)
            {
                if (i < count)
                    menuList[i].SetState(true);
                else
                    menuList[i].SetState(false);
            }
        }
    }
}
