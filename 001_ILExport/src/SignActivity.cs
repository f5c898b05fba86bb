/*
 * Declares an activity type that adds no members to ActivityType.
 */
using UnityEngine;

public class SignActivity :ActivityType {
    

}
