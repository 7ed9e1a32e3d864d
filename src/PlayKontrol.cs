using UnityEngine;


/// <summary>
/// Opens the rating popup when Rate asks for it (on the same object as Rate).
/// </summary>
public class PlayKontrol : PopupOpener
{
}
