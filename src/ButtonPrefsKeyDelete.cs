/*
 * Button that opens a Yes/No dialog on press, asking whether to reset the ranking, and on Yes
 * opens a second confirmation. Only a Yes to both plays the reset sound and calls
 * RankingPlayerPrefs.DeleteRanking. The dialog-open sound plays on the press itself, before any
 * answer.
 */
using UnityEngine;


public class ButtonPrefsKeyDelete : BaseButton
{
    // 複数回押しによる削除だと危険かのでチェック記す
    private bool multiDeletePrefs = false;

    protected override void ButtonEvent()
    {
        //ボタンが押されなくなった時は無条件にボタンの色をInitに戻す
        if (Input.GetMouseButtonUp(0))
        {
            image.color = buttonInitColor;
        }
        //Rayの結果、取得できたコライダー（２Ｄ)が、自分自身の時（取得できたコライダーはスクリプトがアタッチされているGameObject)
        else if (ManageButtonPanel.BtnCollider2d != null &&
                 ManageButtonPanel.ButtonName == this.gameObject.name)
        {
            if (Input.GetMouseButtonDown(0))
            {
               multiDeletePrefs = true;
               // The labels are set before each dialog, so both dialogs show Yes, No and Close.
               DialogManager.Instance.SetLabel("Yes", "No", "Close");
               // The callback receives the answer. The second dialog is opened from inside it, so
               // it appears only after a Yes to the first.
               DialogManager.Instance.ShowSelectDialog("Reset?", "Do you reset all ranking ?", (result) =>
               {
                   Debug.Log("result:" + result);
                   if (result)
                   {
                       DialogManager.Instance.SetLabel("Yes", "No", "Close");
                       DialogManager.Instance.ShowSelectDialog("Really?", "Really Reset ?", (resultReally) =>
                       {
                           Debug.Log("resultReally:" + resultReally);
                           if(resultReally)
                           {
                               SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.RANKING_RESET);
                               RankingPlayerPrefs.DeleteRanking();
                           }
                       });
                   }
               });

                //ダイアログ表示音
                SoundManager.Instance.PlaySE((int)SoundManager.SE_ENUM.DIALOG_OPEN);
            }
            else if (Input.GetMouseButton(0))
            {
                // The pressed colour shows only on the held frames that follow the press, until
                // the release resets it.
                image.color = buttonPressedColor;
            }
        }
    }

    protected override void SubStart()
    {
    }
}
