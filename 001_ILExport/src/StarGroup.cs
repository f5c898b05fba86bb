/*
 * Setting Count shows the first Count stars and hides the rest, so 2 with five stars shows two.
 */
using UnityEngine;

public class StarGroup : MonoBehaviour
{
    [SerializeField]
    private GameObject[] stars = null;

    public int Count
    {
        set
        {
            for (int i = 0; i < stars.Length; ++i)
            {
                stars[i].SetActive(i < value);
            }
        }
    }
}
