// Stand-in for NGUI's tweening: IgnoreTimeScale, UITweener, TweenPosition and EventDelegate. The tweens really
// move the transform over their duration and call their onFinished delegates once at the end.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A behaviour that measures real time, so it keeps running while Time.timeScale is 0.</summary>
public class IgnoreTimeScale : MonoBehaviour
{
	private float fLastRealTime;

	protected virtual void OnEnable()
	{
		fLastRealTime = Time.realtimeSinceStartup;
	}

	/// <summary>Real seconds since the last call (or since OnEnable).</summary>
	protected float UpdateRealTimeDelta()
	{
		float fNow = Time.realtimeSinceStartup;
		float fDelta = fNow - fLastRealTime;
		fLastRealTime = fNow;
		return fDelta;
	}
}

/// <summary>A list-held callback, as the tweeners' onFinished hold them.</summary>
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;

	public EventDelegate( Callback _callback )
	{
		callback = _callback;
	}

	/// <summary>Replaces the content of the list with the one callback.</summary>
	public static void Set( List<EventDelegate> _list, Callback _callback )
	{
		_list.Clear();
		_list.Add( new EventDelegate( _callback ) );
	}

	/// <summary>Calls every callback of the list; a callback may change the list meanwhile.</summary>
	public static void Execute( List<EventDelegate> _list )
	{
		foreach( EventDelegate del in _list.ToArray() )
		{
			del.callback();
		}
	}
}

/// <summary>
/// Plays once while enabled: waits delay seconds, then goes from 0 to 1 over duration seconds (through
/// animationCurve when it has keys), then disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : IgnoreTimeScale
{
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;
	public AnimationCurve animationCurve;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float fElapsed;

	/// <summary>Rewinds to the start of the delay and puts the target at its start value.</summary>
	public void ResetToBeginning()
	{
		fElapsed = 0f;
		Sample( 0f );
	}

	protected void Update()
	{
		fElapsed += ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		if( fElapsed < delay ) { return; }
		// The small margin lets float steps that add up to the duration (50 x 0.02) end on that frame.
		float fFactor = fElapsed - delay >= duration - 1e-4f ? 1f : ( fElapsed - delay ) / duration;
		Sample( fFactor );
		if( fFactor < 1f ) { return; }
		// Disabled before the callbacks, so a callback that starts the tween again keeps it running.
		enabled = false;
		EventDelegate.Execute( onFinished );
	}

	private void Sample( float _fFactor )
	{
		bool bCurve = animationCurve != null && animationCurve.length > 0;
		OnUpdate( bCurve ? animationCurve.Evaluate( _fFactor ) : _fFactor );
	}

	/// <summary>Applies the eased factor (0 at the start, 1 at the end) to the target.</summary>
	protected abstract void OnUpdate( float _fFactor );
}

/// <summary>Moves transform.localPosition from `from` to `to`.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate( float _fFactor )
	{
		transform.localPosition = from + ( to - from ) * _fFactor;
	}
}
