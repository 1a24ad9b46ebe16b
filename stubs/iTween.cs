// Replacement for the iTween animation library: Hash, MoveTo along a path of transforms, and DrawPath,
// the members the game calls. MoveTo moves the object at an even pace along the straight lines from
// node to node; DrawPath is editor drawing and draws nothing here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	private Vector3[] nodes;
	private float pathLength;
	private float time;
	private float elapsed;
	private bool islocal;
	private bool orientToPath;
	private string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Moves target through the "path" nodes in "time" seconds, replacing the move it has running.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.islocal = args["islocal"] is true;
		tween.orientToPath = args["orientToPath"] is true;
		tween.time = Convert.ToSingle(args["time"]);
		tween.oncomplete = args["oncomplete"] as string;
		tween.elapsed = 0;
		List<Vector3> nodes = new List<Vector3>();
		if(!(args["movetopath"] is false))
			nodes.Add(tween.islocal ? target.transform.localPosition : target.transform.position);
		foreach(Transform node in (Transform[])args["path"])
			nodes.Add(tween.islocal ? node.localPosition : node.position);
		tween.nodes = nodes.ToArray();
		tween.pathLength = 0;
		for(int i = 1; i < tween.nodes.Length; i++)
			tween.pathLength += (tween.nodes[i] - tween.nodes[i - 1]).magnitude;
	} //end MoveTo

	public static void DrawPath(Transform[] path)
	{
	}

	private void Update()
	{
		if(nodes == null)
			return;
		elapsed += Time.deltaTime;
		float distance = Math.Min(elapsed / time, 1) * pathLength;
		int i = 1;
		while(i < nodes.Length - 1 && distance > (nodes[i] - nodes[i - 1]).magnitude)
		{
			distance -= (nodes[i] - nodes[i - 1]).magnitude;
			i++;
		}
		Vector3 way = nodes[i] - nodes[i - 1];
		Vector3 place = nodes[i - 1] + way.normalized * distance;
		if(islocal)
			transform.localPosition = place;
		else
			transform.position = place;
		if(orientToPath)
			transform.rotation = Quaternion.LookRotation(way);
		if(elapsed >= time)
		{
			nodes = null;
			if(oncomplete != null)
				gameObject.SendMessage(oncomplete);
		}
	} //end Update
}
