/*
 * Flashes the skybox during boss fights by raising its _Exposure and letting it fall back to 1,
 * repeating at a fixed interval of unscaled time. Update runs this only in boss levels, or in
 * endless mode at boss difficulty with a current boss. The two SetChange methods swap the skybox
 * material by theme and reset the flash state.
 */
using UnityEngine;

public class BackGroundCameraController : MonoBehaviour {

	public static BackGroundCameraController instance;
	public Skybox m_skyBox;
	public bool m_isFlash;
	public Material[] otherSkyBox;
	public Material[] bossSkyBox;
	float flashTimer;
	public float m_timer = 0.30f;
    public float m_speed = 10.0f;
    public float m_maxFlash = 2f;
    public float flashInterval = 5f;

    void Awake ()
	{
		instance = this;
	}

	void Start () 
	{
		// Replaces the inspector value of m_timer so the first flash starts at full brightness.
		m_timer = m_maxFlash;
	}
	

	void Update () 
	{

		if(UImgr.instance.currentLevelType == LevelType.Boss || (GameManager.instance.currentBoss!= null && UImgr.instance.currentLevelType == LevelType.Endless && GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss) )
		{
            switch (m_isFlash)
			{
				case true:

					// With m_maxFlash 2 and m_speed 10, exposure drops from 2 to 1 in 0.1 seconds
					// and is clamped so it never goes below 1.
					m_timer -= Time.unscaledDeltaTime * m_speed;
					float s = m_timer;
                	if (s <= 1)
                	{
                    	s = 1.0f;
                	}
                	m_skyBox.material.SetFloat("_Exposure", s);
					if(m_timer <= 1)
					{
						m_timer = m_maxFlash;
						m_isFlash =false;
					}
					break;

				case false:
                    flashTimer += Time.unscaledDeltaTime;
					if(flashTimer >= flashInterval)
					{
						flashTimer = 0.0f;
						m_isFlash = true;
						m_timer = m_maxFlash;
					}
					break;	
			}
		}
	}

	public void SetChangeBossSkyBox(ThemeType themetype)
	{
		m_skyBox.material = bossSkyBox[(int)themetype];
		m_skyBox.material.SetFloat("_Exposure", 1);
		m_isFlash = false;
		flashTimer = 0.0f;
		GetComponent<AutoRotate>().enabled = true;
	}

	public void SetChangeNormalSkyBox(ThemeType themetype)
	{
		GetComponent<AutoRotate>().enabled = false;
		m_skyBox.material = otherSkyBox[(int)themetype];
		m_isFlash = false;
	}
}
