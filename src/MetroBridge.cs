/*
 * Empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using System.Timers;

public class MetroBridge : MonoBehaviour
{
    
}
