using UnityEngine;

/// <summary>
/// The type of BaseMenu's baseButtonsMenu field; nothing calls it.
/// </summary>
public class BaseButtonsMenu : MonoBehaviour
{
}
