/*
 * Specializes the base sprite for a plain tk2d sprite and creates new wrapper objects, optionally
 * around an existing tk2d sprite.
 */
using UnityEngine;

[System.Serializable]
public class WSGSprite : WSGBaseSprite 
{
	public tk2dSprite tk2dSprite
    {
        get { return _sprite as tk2dSprite; }
        set { _sprite = value; }
    }

    public static WSGSprite CreateNewSprite(tk2dSprite tk2dSpr_ = null)
    {
        tk2dSprite newtk2dSprite = tk2dSpr_;

        WSGSprite newWSGSprite = new GameObject("WSGSprite").AddComponent<WSGSprite>();
        // A passed-in tk2dSprite is reparented under the new wrapper; otherwise a new one is made
        // on its own object.
        if (newtk2dSprite == null)
        {
            newtk2dSprite = new GameObject("tk2dSprite").AddComponent<tk2dSprite>();
        }

        newWSGSprite.sprite = newtk2dSprite;
		newWSGSprite.MyTransform.position = Vector3.zero;

        newtk2dSprite.transform.parent = newWSGSprite.transform;
        return newWSGSprite;
    }
}
