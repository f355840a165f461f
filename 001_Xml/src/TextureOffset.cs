/*
 * Animates a renderer's texture offset in one of two modes. With isOffset set, it scrolls
 * continuously by speedX and speedY. Otherwise it steps through a SizeX by SizeY sprite-sheet
 * grid, showing one cell every duration seconds. Start shrinks the texture scale to one cell and
 * records the start time. Update skips animating while a renderer exists but is not visible.
 */
using UnityEngine;

public class TextureOffset: MonoBehaviour
{
    GameObject selfObject;
    public int SizeX;
    public int SizeY;
    float offsetX;
    float offsetY;
    int frameIndex;
    float time;
    public float duration = 0.2f;
    public string pro = "_MainTex";
    public bool isOffset = false;
    private float setX;
    private float setY;
    public float speedX;
    public float speedY;

	private Renderer mRender;

    void OffsetXY()
    {
        // Speeds are added per frame, not per second, so the scroll rate follows the frame rate;
        // Repeat below also wraps negative values into 0–1.
        setX += speedX;
        setY += speedY;
        if (setX >= 1)
        {
            setX -= Mathf.Floor(setX);
        }
        if (setY >= 1)
        {
            setY -= Mathf.Floor(setY);
        }
         
        selfObject.GetComponent<Renderer>().material.SetTextureOffset(pro, new Vector2(Mathf.Repeat(setX, 1), Mathf.Repeat(setY, 1)));
    }

    void SetOffset()
    {
        // Counts whole cells elapsed since Start, with 0.001 as a floor to avoid dividing by zero.
        // The column is index mod SizeX, and rows run from the top down because UV y grows upward.
        // For example, with SizeX 4, SizeY 2 and frameIndex 5, the column is 1 and the row offset
        // is 2-1-(5/4)%2 = 0, the bottom row.
        frameIndex = (int)((Time.time - time) / Mathf.Max(duration, 0.001f));
        float tempOffsetX = offsetX * (frameIndex % SizeX);
        float tempOffsetY = offsetY * (SizeY - 1 - (frameIndex / SizeX) % SizeY);

        tempOffsetX = Mathf.Repeat(tempOffsetX, 1);
        tempOffsetY = Mathf.Repeat(tempOffsetY, 1);
        selfObject.GetComponent<Renderer>().material.SetTextureOffset(pro, new Vector2(tempOffsetX, tempOffsetY));
    }

    // Use this for initialization
    void Start()
    {
        selfObject = this.gameObject;
        Vector2 tempSize = selfObject.GetComponent<Renderer>().material.GetTextureScale(pro);
        // Cell size in UV units, which SetOffset also uses as the step per cell; for example,
        // scale 1 with SizeX 4 gives 0.25.
        offsetX = tempSize.x / SizeX;
        offsetY = tempSize.y / SizeY;
        selfObject.GetComponent<Renderer>().material.SetTextureScale(pro, new Vector2(offsetX, offsetY));
        time = Time.time;
		mRender = GetComponent<Renderer> ();
    }

    // Update is called once per frame
    void Update()
    {
		if (mRender == null || mRender.isVisible) {
			if (isOffset) {
				OffsetXY ();
			} else {
				SetOffset ();
			}
		}
    }


}
