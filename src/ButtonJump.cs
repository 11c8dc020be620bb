/*
 * Jump button that, when released under the pointer, sets ButtonJumpInput.IsJump, plays the jump
 * sound and then disables itself for jumpTimeInterval seconds. While disabled, its BoxCollider2D
 * is off, its Icon child is hidden and it shows the disabled colour. The JumpInterval coroutine
 * restores all three. SubStart swaps in the jump colours, and while held the button follows the
 * mouse.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class ButtonJump : BaseButton
{

    /// <summary>
    /// 再ジャンプ出来るまでの時間
    /// </summary>
    public float jumpTimeInterval = 2.0f;

    /// <summary>
    /// ボタンジャンプ通常時の色
    /// </summary>
    public Color buttonJumpInitColor = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// ボタンジャンプ時の色
    /// </summary>
    public Color buttonJumpPressedColor = new Color(0f, 223f / 255f, 1f, 0.2f);

    /// <summary>
    /// ボタンジャンプが使えない時の色
    /// </summary>
    public Color buttonJumpDisabledColor = new Color(0f, 0f, 0f, 0.1f);

    protected override void ButtonEvent()
    {
        // The colour is reset every frame, so the press colour shows only while the button is
        // held. While the collider is off, the disabled colour stays.
        image.color = GetComponent<BoxCollider2D>().enabled ? buttonInitColor : buttonJumpDisabledColor;

        //Rayの結果、取得できたコライダー（２Ｄ)が、自分自身の時（取得できたコライダーはスクリプトがアタッチされているGameObject）
        if (ManageButtonPanel.BtnCollider2d != null && ManageButtonPanel.ButtonName == this.gameObject.name)
        {
            if (Input.GetMouseButtonDown(0))
            {
                image.color = buttonPressedColor;
                //ボタン選択音
                SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.BUTTON_SELECT);
            }
            else if (Input.GetMouseButton(0))
            {
                //マウスでボタンを押しながら動かして位置をずらす
                image.color = buttonPressedColor;
                Transform tra = this.gameObject.transform;
                // The mouse x and y, in screen pixels, are written straight into the transform
                // position, and z is kept.
                Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, tra.position.z);
                tra.position = pos;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                image.color = buttonJumpDisabledColor;
                this.transform.FindChild("Icon").gameObject.SetActive(false);

                // The collider's enabled flag marks the button as usable: the colour reset at the
                // top reads it, and the coroutine turns it back on.
                this.GetComponent<BoxCollider2D>().enabled = false;

                // This class only sets the static flag and never clears it.
                ButtonJumpInput.IsJump = true;

                //ジャンプ音
                SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.JUMP);

                //ジャンプ動作
                JumpBehavior();
            }
        }
    }

    protected override void SubStart()
    {
        buttonInitColor = buttonJumpInitColor;
        buttonPressedColor = buttonJumpPressedColor;
    }

    /// <summary>
    /// ジャンプさせる
    /// </summary>
    protected void JumpBehavior()
    {
        // Starting the coroutine by name passes jumpTimeInterval as its single argument.
        StartCoroutine("JumpInterval", jumpTimeInterval);
    }

    protected IEnumerator JumpInterval(float timeInterval)
    {
        yield return new WaitForSeconds(timeInterval);
        // buttonInitColor already holds buttonJumpInitColor here, because SubStart copied it
        // during Start.
        image.color = buttonInitColor;
        transform.FindChild("Icon").gameObject.SetActive(true);

        GetComponent<BoxCollider2D>().enabled = true;
    }
}
