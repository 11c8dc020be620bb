/*
 * Button with its own idle, hover and pressed colours, which SubStart copies over the base ones.
 * Each frame it resets to idle, plays the select sound on a press that lands on it, and shows the
 * pressed colour while the mouse stays held on it.
 */
using UnityEngine;


public class ButtonRetryExit : BaseButton
{
    /// <summary>
    /// ポーズ画面に行くボタン通常時の色
    /// </summary>
    public Color buttonRetryInit = new Color(0f, 1f, 0f, 1f);

    /// <summary>
    /// ポーズ画面に行くボタンカーソルが乗ったとき
    /// </summary>
    public Color buttonRetryHoverColor = new Color(0f, 0f, 1f, 1f);

    /// <summary>
    /// ポーズ画面に行くボタンをクリックし続けている時
    /// </summary>
    public Color buttonRetryPressedColor = new Color(1f, 0f, 0f, 1f);


    protected override void SubStart()
    {
        buttonInitColor = buttonRetryInit;
        buttonHoverColor = buttonRetryHoverColor;
        buttonPressedColor = buttonRetryPressedColor;
        // Base Start applied the old idle colour before calling SubStart, so the new idle colour
        // is applied here.
        image.color = buttonInitColor;
    }

    protected override void ButtonEvent()
    {
        // Resetting first makes the pressed colour last only for frames in which the button is
        // still held under the pointer.
        image.color = buttonInitColor;

        //ボタンが押されなくなった時は無条件にボタンの色をInitに戻す
        if (Input.GetMouseButtonUp(0))
        {
            image.color = buttonInitColor;
        }
        //Rayの結果、取得できたコライダー（２Ｄ)が、自分自身の時（取得できたコライダーはスクリプトがアタッチされているGameObject）
        else if (ManageButtonPanel.BtnCollider2d != null &&
            ManageButtonPanel.ButtonName == this.gameObject.name)
        {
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
}
