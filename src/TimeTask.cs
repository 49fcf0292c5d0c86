/*
 * Timer task types: AbstractTimeTask carries an id, an interval and a next tick, and TimeTask adds
 * a stored System.Action that DoAction invokes. Nothing in these classes advances NextTick from
 * Interval.
 */
using System;
using UnityEngine;

public abstract class AbstractTimeTask	
{
	private uint m_uiTimeId;
	private int m_iInterval;
	private UInt64 m_ulNextTick;

	public uint TimeId
	{
		get { return m_uiTimeId; }
		set{ m_uiTimeId = value; }
	}

	public int Interval
	{
		get { return m_iInterval; }
		set{ m_iInterval = value; }
	}

	public UInt64 NextTick
	{
		get { return m_ulNextTick; }
		set{ m_ulNextTick = value; }
	}

	public abstract System.Action Action { get; set; }

	public abstract void DoAction();

}

public class TimeTask : AbstractTimeTask {

	private System.Action m_action;

	public TimeTask() {

	}

	public override System.Action Action
	{
		get { return m_action; }
		set{ m_action = value; }
	}

	public override void DoAction()
	{
		// Calls the action directly, so Action must be set first; a null action throws
		// NullReferenceException.
		m_action ();
	}
}
