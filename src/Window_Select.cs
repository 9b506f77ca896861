/*
 * Window type that adds no behaviour to WindowBase's open and close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Select : WindowBase
{
}
