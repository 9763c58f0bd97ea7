/*
 * Empty component whose only role is to implement IClimbable on its object.
 */
using UnityEngine;

public class Climbable : MonoBehaviour, IClimbable
{

}
