/*
 * Gives scene code one static access point to the coin, train and barricade pools, set in Awake.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour {

	public static ObjectPoolingManager instance;
	public ObjectPooling coinPool;
	public ObjectPooling redTrainPool;
	public ObjectPooling greenTrainPool;
	public ObjectPooling slantTrainPool;
	public ObjectPooling smallBarigadePool;
	public ObjectPooling largeBarigadePool;

	void Awake()
	{
		instance = this;
	}
}
