/*
 * Base for UI buttons that colour their Image from the mouse state each frame. Start caches the
 * Image, applies the idle colour and then calls SubStart, so subclasses can replace colours.
 * Update runs the overridable ButtonEvent. A button counts as hit when ManageButtonPanel reports a
 * 2D collider and its ButtonName equals this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseButton : MonoBehaviour
{
    protected Image image;

    /// <summary>
    /// ボタン通常時の色
    /// </summary>
    public Color buttonInitColor = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// ボタンをクリックしてカーソルを移動した後
    /// </summary>
    public Color buttonHoverColor = new Color(1f, 1f, 0f, 0.2f);

    /// <summary>
    /// ボタンをクリックし続けている時
    /// </summary>
    public Color buttonPressedColor = new Color(0f, 0f, 1f, 0.2f);

    protected virtual void Start ()
    {
        image = this.gameObject.GetComponent<Image>();
        image.color = buttonInitColor;
        SubStart();
    }
	
    private void Update()
    {
        ButtonEvent();
    }

    protected virtual void ButtonEvent ()
    {
        //ボタンが押されなくなった時は無条件にボタンの色をInitに戻す
        if (Input.GetMouseButtonUp(0))
        {
            // A release resets the colour whether or not the pointer is on this button.
            image.color = buttonInitColor;
        }
        //Rayの結果、取得できたコライダー（２Ｄ)が、自分自身の時（取得できたコライダーはスクリプトがアタッチされているGameObject)
        else if (ManageButtonPanel.BtnCollider2d != null &&
                 ManageButtonPanel.ButtonName == this.gameObject.name)
        {
            // The press frame only plays the sound, and the pressed colour shows from the next
            // held frame.
            if (Input.GetMouseButtonDown(0))
            {
                //ボタン選択音
                SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.BUTTON_SELECT);
            }
            else if (Input.GetMouseButton(0))
            {
                image.color = buttonPressedColor;
            }
        }
    }

    protected virtual void SubStart()
    {

    }
}
