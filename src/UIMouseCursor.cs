/*
 * Draws a sprite cursor that follows the pointer each frame in place of the hidden system cursor.
 * A static instance lets Set swap the sprite from anywhere, and Clear restores the atlas and
 * sprite recorded in Start. During the Play, GameEvent and QTE states the sprite is hidden except
 * on level 0 and the four listed level IDs.
 */
using UnityEngine;

public class UIMouseCursor : MonoBehaviour
{
	static UIMouseCursor mInstance;
	
	public Camera uiCamera;
	
	Transform mTrans;
	public UISprite mSprite;
    public UISprite mBack;
	UIAtlas mAtlas;
	string mSpriteName;
	float mSpriteWidth;
	float mSpriteHight;
	float mPosZ;

	/// <summary>
	/// Set does nothing while no instance exists.
	/// </summary>
	void Awake () { mInstance = this; }
	
	void OnDestroy () { mInstance = null; }

	void Start ()
	{
		Screen.showCursor = false;
		mTrans = transform;
		mAtlas = mSprite.atlas;
		mSpriteName = mSprite.spriteName;
		mSprite.MakePixelPerfect();
		// The scale after MakePixelPerfect serves as the sprite's size for the pointer offset; Set
		// refreshes it after each swap.
		mSpriteWidth = mSprite.transform.localScale.x;
		mSpriteHight = mSprite.transform.localScale.y;
		mPosZ = transform.localPosition.z;

		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
	
	void Update ()
    {
        if (GameMain.Instance.gameState == GameState.Play || GameMain.Instance.gameState == GameState.GameEvent || GameMain.Instance.gameState == GameState.QTE)
        {
            if (LevelManager.Instance.curLevelID != 0
                && LevelManager.Instance.curLevelID != 90105
                && LevelManager.Instance.curLevelID != 90104
                && LevelManager.Instance.curLevelID != 90102
                && LevelManager.Instance.curLevelID != 90103)
            {
                mSprite.alpha = 0;
                mBack.alpha = 0;
            }
            else
            {
                mSprite.alpha = 1;
                mBack.alpha = 0;
            }
        }
        else
        {
            mSprite.alpha = 1;
            mBack.alpha = 0;
        }

		if (mSprite.atlas != null)
		{
			Vector3 pos = Input.mousePosition;
			
			if (uiCamera != null)
            {
               // Pointer pixels become 0 to 1 viewport coordinates, clamped so the cursor stays on
               // screen; e.g. x 960 of a 1920 width gives 0.5.
               pos.x = Mathf.Clamp01(pos.x / Screen.width);
               pos.y = Mathf.Clamp01(pos.y / Screen.height);
				
                mTrans.position = uiCamera.ViewportToWorldPoint(pos);
                // Shifts the sprite right by half its width and down by half its height from the
                // pointer.
                mTrans.localPosition -= new Vector3(-mSpriteWidth / 2, mSpriteHight / 2, 0);

				if (uiCamera.isOrthoGraphic)
					mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(mTrans.localPosition, mTrans.localScale);
            }
            else
            {
                pos.x -= Screen.width * 0.5f;
                pos.y -= Screen.height * 0.5f;
                mTrans.localPosition -= new Vector3(-mSpriteWidth / 2, mSpriteHight / 2, 0);
				mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(pos, mTrans.localScale);

			}

            // Restores the depth recorded in Start so the cursor's z does not follow the pointer
            // conversion.
            mTrans.localPosition = new Vector3(mTrans.localPosition.x, mTrans.localPosition.y, mPosZ);
		}
	}
	
	/// <summary>
	/// Returns to the atlas and sprite captured in Start.
	/// </summary>
	static public void Clear () { Set(mInstance.mAtlas, mInstance.mSpriteName); }
	
	static public void SetCursorPosition (Vector3 pos)
	{
    }
	
	static public void Set (UIAtlas atlas, string sprite)
	{
		if (mInstance != null)
		{
			mInstance.mSprite.atlas = atlas;
			mInstance.mSprite.spriteName = sprite;
			mInstance.mSprite.MakePixelPerfect();
			mInstance.mSpriteWidth = mInstance.mSprite.transform.localScale.x;
			mInstance.mSpriteHight = mInstance.mSprite.transform.localScale.y;
			// Repositions at once so the new sprite is placed without waiting a frame.
			mInstance.Update();
		}
	}
}
