/*
 * Generic serializable wrappers that place a list or a single value inside a field, so Unity's
 * serializer, such as JsonUtility, can handle it as an object.
 */
using System.Collections.Generic;
using UnityEngine;

//原型
[System.Serializable]
public class TList<T>
{
	public List<T> list;
}

//稍微进化一下

[System.Serializable]
public class Serialization<T>
{
    [SerializeField]
    List<T> list;
    
    public Serialization(List<T> list)
    {
        this.list = list;
    }

    public List<T> ToList()
    {
        return list;
    }
}


//或者还能进化一下。

[System.Serializable]
public class MyType<T>
{
    public T data;
}
