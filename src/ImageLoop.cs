/*
 * Cross-fades through five child background sprites in a loop. After an initial delay, every
 * m_LoopTimeDelta seconds the next sprite fades in over m_FadeTime seconds while the previous one
 * fades out, and all the others are hidden.
 */
using UnityEngine;

public class ImageLoop : MonoBehaviour {
    
    public float m_LoopTimeDelta = 5.0f;
    public float m_FadeTime = 1.0f;
    public float m_delay = 2.0f;
    private PackedSprite[] m_PackedSprites;
    private float m_fTimeDeltaSum;
	private float m_fAlphaSum;
	
	private int m_nCurIndex;
	private int m_nPrevIndex;

    void Start() {
        m_fTimeDeltaSum = 0;
        // The order here is fixed, so the cycle shows UIBackground1, 3, 4, 0 and 2, then repeats.
        m_PackedSprites = new PackedSprite[5];
        m_PackedSprites[0] = transform.FindChild("UIBackground1").GetComponent<PackedSprite>();
        m_PackedSprites[1] = transform.FindChild("UIBackground3").GetComponent<PackedSprite>();
        m_PackedSprites[2] = transform.FindChild("UIBackground4").GetComponent<PackedSprite>();
        m_PackedSprites[3] = transform.FindChild("UIBackground0").GetComponent<PackedSprite>();
        m_PackedSprites[4] = transform.FindChild("UIBackground2").GetComponent<PackedSprite>();
        m_nCurIndex = 0;
        // Moves from slot 0 to slot 1, so the first fade goes from UIBackground1 to UIBackground3.
        NextImage();
    }
    
    void Update() {
        if (m_delay <= 0) {
		    m_fTimeDeltaSum += Time.deltaTime;
		    if (m_fTimeDeltaSum >= m_LoopTimeDelta) {
			    // Subtracting instead of zeroing keeps the leftover time, so the period does not
			    // drift with frame length.
			    m_fTimeDeltaSum -= m_LoopTimeDelta;
			    NextImage();
		    }
		
		    UpdateAlpha();
	    }
        else {
        	m_delay -= Time.deltaTime;
        }
	}
    
    void NextImage() {
		m_fAlphaSum = 0;
		m_nPrevIndex = m_nCurIndex;
		// Wraps after the last slot, e.g. 4 becomes 0.
		m_nCurIndex = (++m_nCurIndex >= m_PackedSprites.Length) ? 0 : m_nCurIndex;
		
		m_PackedSprites[m_nPrevIndex].SetColor(Color.white);
		m_PackedSprites[m_nCurIndex].SetColor(new Color(1, 1, 1, 0));
		

		for (int i = 0; i < m_PackedSprites.Length; ++i) {
		    m_PackedSprites[i].spriteMesh.Hide(i != m_nCurIndex && i != m_nPrevIndex);
        }
	}
	
	void UpdateAlpha() {
		// With m_FadeTime 1 the alpha rises by deltaTime each frame and reaches full after one
		// second, where the clamp holds it at 1.
		m_fAlphaSum = Mathf.Clamp(m_fAlphaSum + Time.deltaTime / m_FadeTime, 0, 1);
		
		m_PackedSprites[m_nPrevIndex].SetColor(new Color(1, 1, 1, 1 - m_fAlphaSum));
		m_PackedSprites[m_nCurIndex].SetColor(new Color(1, 1, 1, m_fAlphaSum));
	}
}
