/*
 * A component with no members, which adds no behavior to its GameObject.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events; 

public class StaffRewardBubble : MonoBehaviour
{

}
