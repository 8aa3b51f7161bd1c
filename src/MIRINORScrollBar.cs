/*
 * Holds a MIRINORRectWithStroke as the visible bar and keeps it under this object's transform.
 * Init parents a given rect at the local origin, while ScrollRect creates an unparented rect if
 * none is set.
 */
using UnityEngine;

/// <summary>
/// Wrapper for a MIRINORRectWithStroke that represents a scroll bar (Mainly draws it at the right place)
/// </summary>
public class MIRINORScrollBar : MonoBehaviour {

	private Transform _myTransform;
	
	[SerializeField] protected MIRINORRectWithStroke _scrollRect;

	public Transform MyTransform
	{
		get
		{
			if(_myTransform == null)
				_myTransform = transform;
			
			return _myTransform;
		}
	}

    public MIRINORRectWithStroke ScrollRect
    {
        get 
        {
            if (_scrollRect == null)
                _scrollRect = MIRINORRectWithStroke.CreateMIRINORRectWithStroke();
            
            return _scrollRect; 
        }
    }

    /// <summary>
    /// Replaces any existing rect reference; the previous rect is not recycled here.
    /// </summary>
    public void Init(MIRINORRectWithStroke scrollRect_)
    {
        _scrollRect = scrollRect_;

        _scrollRect.MyTransform.parent = MyTransform;
        _scrollRect.MyTransform.localPosition = Vector3.zero;
    }

	public static MIRINORScrollBar CreateMIRINORScrollBar()
	{
		MIRINORScrollBar newScrollBar = (new GameObject("MIRINORScrollBar")).AddComponent<MIRINORScrollBar>();
		return newScrollBar;
	}
}
