/*
 * Lets a coroutine wait on a WWW: MoveNext stays true until isDone.
 */
using UnityEngine;
using System.Collections;

public class WWWRequest : IEnumerator
{
	WWW www;

	public WWWRequest(WWW www)
	{
		this.www = www;
	}

	public object Current
	{
		get { return null; }
	}

	public bool MoveNext()
	{
		return !www.isDone;
	}

	public void Reset()
	{
	}
}
