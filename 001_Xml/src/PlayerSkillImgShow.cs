/*
 * Plays the skill-cast banner. Each enable records the cast, counts the achievement, plays the
 * role's slogan and runs a slide animation that finally hides both itself and the fight UI's skill
 * panel. Awake stores the starting positions so every showing replays from the same layout. All
 * tweens run on unscaled time so they play while Time.timeScale is 0, and the last shadow's tween
 * sets it back to 1.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerSkillImgShow : MonoBehaviour {
    //记录不变的位置
    public Transform skillImg;
    public Transform[] skillShadowImgs;

    Vector3 tranOriginPos;
    Vector3[] shadowOriginPos;

    void Awake()
    {
        tranOriginPos = transform.localPosition;

        shadowOriginPos = new Vector3[skillShadowImgs.Length];

        for (int i = 0; i < skillShadowImgs.Length; i++)
        {
            shadowOriginPos[i] = skillShadowImgs[i].localPosition;

        }

    }
    private void OnEnable()
    {

        //记录释放技能
        GameManager.instance.Player.SetCastSkill();

        GameManager.instance.AddAchievemetnNum(AchievementType.CastSkill, 1);


        SetPlayMusic();
        DoMoveFunc();

        UImgr.instance.SetForcePauseCamAction();//还原震动值



    }
    private void Start()
    {
        // Start runs once in the component's life, so this pause applies when the banner is first
        // shown.
        if (Time.timeScale != 0)
        {
            Time.timeScale = 0f;
        }
    }


    void DoMoveFunc()
    {
        transform.localPosition = tranOriginPos;

        for (int i = 0; i < skillShadowImgs.Length; i++)
        {
            skillShadowImgs[i].localPosition = shadowOriginPos[i];

        }

        // The banner slides 1360 left in 0.3 s. Every shadow then moves to skillImg's x, the last
        // in 1 s and the rest in 0.5 s. Only the last shadow's completion restores time, slides
        // the banner another 900 left and hides it.
        transform.DOLocalMoveX(tranOriginPos.x - 1360, 0.3f).SetUpdate(true).OnComplete(() =>
        {

            for (int i = 0; i < skillShadowImgs.Length; i++)
            {
                if (i == skillShadowImgs.Length - 1)
                {
                    skillShadowImgs[i].DOLocalMoveX(skillImg.localPosition.x, 1f).SetUpdate(true).OnComplete(() =>
                    {
                        Time.timeScale = 1;

                        transform.DOLocalMoveX(transform.localPosition.x - 900, 0.3f).SetUpdate(true).OnComplete(() =>
                        {

                            GameManager.instance.SetPlayRoleSkillMusic();
                            GameHelper.SetActiveSafely(gameObject, false);

                            GameHelper.SetActiveSafely(FightUIPanelMgr.instance.playerSkillImgShowPanel, false);
                        });
                    });
                }
                else
                {
                    skillShadowImgs[i].DOLocalMoveX(skillImg.localPosition.x, 0.5f).SetUpdate(true);

                }
            }


        });

    }

    //设置播放释放技能时候的声音
    void SetPlayMusic()
    {
        MusicClipFight musiceType = MusicClipFight.SoundAlySkillSlogan;
        // Roles 0..3 each have their own slogan. Any other id keeps the SoundAlySkillSlogan
        // default.
        switch (GameManager.instance.Player.m_testRoleID)
        {
            case 0:
                musiceType = MusicClipFight.SoundAlySkillSlogan;
                break;
            case 1:
                musiceType = MusicClipFight.SoundNawaSkillSlogan;
                break;
            case 2:
                musiceType = MusicClipFight.SoundKapoSkillSlogan;
                break;
            case 3:
                musiceType = MusicClipFight.SoundZsSkillSlogan;
                break;

        }

       
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)musiceType], MusicType.Sound, false);

    }
}
