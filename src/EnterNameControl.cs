using UnityEngine;

/// <summary>
/// The name screen. A confirmed name is saved under the keys the menu loads; an empty name leaves the
/// screen open.
/// </summary>
public class EnterNameControl : MonoBehaviour
{
    public dfTextbox _nameTextbox;

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (mouseEvent.Source.gameObject.name.Equals("okNameButton"))
        {
            string userName = _nameTextbox.Text.Trim();

            if (userName == string.Empty)
            {
                return;
            }

            Consts._userName = userName;
            Consts._setUserName = true;
            PlayerPrefs.SetString("UserName", userName);
            PlayerPrefs.SetInt("setName", 1);
            this.gameObject.SetActive(false);
        }
    }
}
