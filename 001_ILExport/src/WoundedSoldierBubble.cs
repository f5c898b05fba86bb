/*
 * Declares an empty component with no fields or behaviour.
 */
using Core;
using UnityEngine;

public class WoundedSoldierBubble : MonoBehaviour
{
}
