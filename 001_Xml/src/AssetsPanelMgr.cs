/*
 * Asset bar panel whose shop action plays a UI sound and then opens the shop panel.
 */
using UnityEngine;

public class AssetsPanelMgr : UIPanelBase {

	public static AssetsPanelMgr instance;

	
	void Awake()
	{
		instance = this;
	}

	public void SetToShopPanel()
	{
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[(int)MusicClipUI.SoundConfirm], MusicType.Sound);
        ShopPanel.SetOpenSelf();
	}
}
