/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CarName
{
    public class GameTimeCountDown : MonoBehaviour {
    }
}
