/*
 * Direction button that stays lit while held or swiped onto, and copies its lit state into
 * ManageCanvasGame.DicDirectPairs under its object name. Each frame it first resets itself if that
 * entry is false, then colours itself from the pointer state. While lit, it marks the entry true,
 * queues its name in queDirectionButtonTrue on a false-to-true change, and sends the player its
 * direction message. When not lit, it clears the entry. Releasing over a lit button sends the
 * player the ALL_INITIALIZE message.
 */
using UnityEngine;

using System.Collections.Generic;

public class ButtonDirection : BaseButton
{

    //ボタンの色が変わったかどうか
    private bool flagColorChange = false;

    //ボタンが切れたかどうか
    private bool flagButtonUp = false;

    //このボタン名を入れておく(for FOR文キー比較用)
    private string thisDirectButtonName = string.Empty;

    protected override void SubStart()
    {
        thisDirectButtonName = this.gameObject.name;
    }

    protected override void ButtonEvent()
    {
        // The object name must be a key of DicDirectPairs, or the indexer throws. A false entry
        // puts the button back to idle and sets flagButtonUp.
        if (!ManageCanvasGame.DicDirectPairs[this.gameObject.name])
        {
            image.color = buttonInitColor;

            flagButtonUp = true;
        }

        //Rayの結果、取得できたコライダー（２Ｄ)が、自分自身の時（取得できたコライダーはスクリプトがアタッチされているGameObject）
        if (ManageButtonPanel.BtnCollider2d != null &&
            ManageButtonPanel.ButtonName == this.gameObject.name)
        {
            // While flagButtonUp is still false, hovering over an idle button lights it and plays
            // the touch sound without any click, and flagColorChange is set.
            if (!flagButtonUp)
            {
                if (image.color == buttonInitColor)
                {
                    flagColorChange = true;
                    //変え始めに変化させる
                    image.color = buttonPressedColor;

                    //ボタン選択音
                    SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.BUTTON_TOUCH);
                }
            }
            //タッチ中
            if (Input.GetMouseButton(0))
            {
                // Holding keeps the pressed colour, and the check at the end of the method turns
                // that colour into the per-frame direction message.
                if (image.color != buttonPressedColor)
                {
                    image.color = buttonPressedColor;
                }
            }
            //タッチ終了
            if (Input.GetMouseButtonUp(0))
            {
                //ボタンが離されたときは同じボタンを２回続けて押せるようにボタンの状態を戻す
                flagButtonUp = true;

                // A release on an unlit button lights it and plays the sound. A release on a lit
                // button returns it to idle and sends ALL_INITIALIZE, so one tap toggles the
                // button.
                if (image.color != buttonPressedColor)
                {
                    image.color = buttonPressedColor;
                    //ボタン選択音
                    SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.BUTTON_TOUCH);
                }
                else
                {
                    image.color = buttonInitColor;

                    //ボタンタッチアップ
                    ManageCanvasGame.player.SendMessage(ManageCanvasGame.DicBtnMessage[ManageCanvasGame.BtnDirectState.ALL_INITIALIZE]);
                }
            }
        }
        else
        {
            //ボタンの１回押しのスワイプ動作
            if (flagColorChange && image.color == buttonInitColor)
            {
                //変え始めに変化させる
                image.color = buttonPressedColor;
                //ボタン選択音
                SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.BUTTON_TOUCH);
            }
            else if (ManageButtonPanel.BtnCollider2d == null &&
                Input.GetMouseButtonDown(0))
            {
                // A click that hit no button collider puts this button back to idle.
                image.color = buttonInitColor;
            }
        }

        // The colour is the button's state: the pressed colour means held, so the dictionary entry
        // and the player message follow it.
        if (image.color == buttonPressedColor)
        {
            ButtonDirectKeyControl(true);
            // The message name is looked up by button name in DicDirectBtnMessage and is sent on
            // every frame the button is lit.
            ManageCanvasGame.player.SendMessage(ManageCanvasGame.DicDirectBtnMessage[this.gameObject.name]);

        }
        else
        {
            ButtonDirectKeyControl(false);
        }
    }

    /// <summary>
    /// ボタンのキーを制御する
    /// </summary>
    /// <param name="keyChange"></param> trueにしたい時
    private void ButtonDirectKeyControl(bool keyChange)
    {
        //Dictionaryのキー全取得
        List<string> dicKeys = new List<string>(ManageCanvasGame.DicDirectPairs.Keys);

        // The keys are copied into a list first so that the dictionary can be written while they
        // are walked. Only the entry named like this button changes.
        foreach (string strName in dicKeys)
        {
            if (thisDirectButtonName == strName)
            {
                if (keyChange && !ManageCanvasGame.DicDirectPairs[strName])
                {
                    // The name is queued only on a false-to-true change, so holding the button for
                    // many frames queues it once.
                    ManageButtonPanel.queDirectionButtonTrue.Enqueue(thisDirectButtonName);
                }
                //自分のボタンは”true/false”の判定はキーをおして判定しているため、ここで無条件にキー判定
                ManageCanvasGame.DicDirectPairs[strName] = keyChange;
            }
        }
    }
}
