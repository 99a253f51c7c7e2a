using UnityEngine;
using System.Collections;

/// <summary>
/// A coroutine over a download, for yield return StartCoroutine: it ends when the download is done.
/// </summary>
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
