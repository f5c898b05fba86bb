/*
 * Offers two head-photo sources. The album path picks a square custom photo of the configured size
 * and shows a mask, which PlayerInfoView hides on the result commands. The other path opens the
 * built-in picker.
 */
using UnityEngine;

public class PhotoSourceSelectPrompt : UIPrompt {
  public void OnGetAlbum() {
    UIManager.Instance.ShowMask();
    int photoSize = AppCfg.PlayerHeadPhotoSize;
    HeadPhotoUtils.CustomPhoto(HeadPhotoUtils.GetCustomHeadPhotoName(Player.Instance.UserID), photoSize, photoSize,GetPhotoAndCrop.OpenMethod.OpenAlbum);
    Close();
  }
  public void OnGetSystemPhoto() {
    CustomHeadPhotoPrompt.Show();
    Close();
  }
  public static void Show() {
    Show("UPrefabs/Window/PlayerInfo/HeadPhotoSet/PhotoSourceSelectPrompt.prefab");
  }
}
