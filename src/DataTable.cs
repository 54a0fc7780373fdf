using System;

/// <summary>
/// A table file as JsonUtility reads it: {"Datas":[...]}.
/// </summary>
[Serializable]
public class DataTable<T>
{
    public T[] Datas = new T[0];
}
