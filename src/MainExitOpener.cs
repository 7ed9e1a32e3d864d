using UnityEngine;
using Stores;


/// <summary>
/// The exit button's opener: a PopupOpener under the name the button keeps.
/// </summary>
public class MainExitOpener : PopupOpener
{
}
