using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Counts whole numbers from one value to another over the played frames and hands each new value
/// to a Lua function, the last one being the end value exactly.
/// </summary>
public class TweenValue : MonoBehaviour
{
	private int m_from;
	private int m_to;
	private float m_time;
	private float m_elapsed;
	private LuaFunction m_func;
	private bool m_running;
	// The value last handed on; null until the first one of a count.
	private int? m_last;

	/// <summary>
	/// Starts counting; a count already running starts over with the new values.
	/// </summary>
	public void StartTweenValue(int from, int to, float time, LuaFunction func)
	{
		m_from = from;
		m_to = to;
		m_time = time;
		m_func = func;
		m_elapsed = 0;
		m_last = null;
		m_running = true;
	}

	private void Update()
	{
		if (!m_running)
		{
			return;
		}

		m_elapsed += Time.deltaTime;
		float p = m_time > 0 ? Math.Min(m_elapsed / m_time, 1) : 1;
		int value = p < 1 ? m_from + (int)((m_to - m_from) * p) : m_to;
		m_running = p < 1;
		if (value != m_last)
		{
			m_last = value;
			if (m_func != null)
			{
				m_func.Call(value);
			}
		}
	}
}
