/*
 * Declares a component with one private integer field and no behaviour.
 */
using UnityEngine;

public class ScreenShots : MonoBehaviour
{
    private int number;
}
