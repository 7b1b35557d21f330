/*
 * Hands out reusable objects. An inactive pooled object counts as free and is returned as is;
 * otherwise a random objectToPool prefab is created under this transform and added to the pool.
 */
using UnityEngine;
using System.Collections;

public class ObjectPooling : MonoBehaviour 
{
	public GameObject[] objectToPool;

	internal ArrayList objectArrayList;

	void Awake () 
	{
		objectArrayList = new ArrayList();
	}

	internal GameObject GetObject() 
	{
		GameObject go = null;

		for(int i=0; i< objectArrayList.Count; i++) 
		{
			if(!((GameObject) objectArrayList[i]).activeSelf) 
			{
				go = (GameObject) objectArrayList[i];
				break;
			}
		}

		if(go != null)
		{
			return go;
		}


		go=Instantiate(objectToPool[Random.Range(0,objectToPool.Length)],Vector3.zero,Quaternion.identity);
		go.transform.parent = transform;
		objectArrayList.Add(go);
		return go;
	}
}
