using UnityEngine;

/// <summary>
/// The diary menu. InputManager shows it before calling Opening(true); Opening(false) hides it.
/// </summary>
public class DiaryScript : MonoBehaviour
{
    /// <summary>
    /// Opens or closes the diary.
    /// </summary>
    /// <param name="_isOpen">If set to <c>false</c> the diary is hidden.</param>
    public void Opening(bool _isOpen)
    {
        if (!_isOpen)
        {
            gameObject.SetActive(false);
        }
    }
}
