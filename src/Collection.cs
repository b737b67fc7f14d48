/*
 * Indexes Unlockable items by Name in a dictionary so GameManager can look them up by string. Add
 * and Initialize throw on a duplicate name, GetByName returns null for an unknown one, and ToList
 * copies the items into a fresh list on each call.
 */
using System.Collections.Generic;

public class Collection<T> where T : Unlockable
{
    private Dictionary<string, T> _dict = new Dictionary<string, T>();

    public int Count
    {
        get
        {
            return _dict.Count;
        }
    }

    //简单的初始化, 只有Res在使用, 其他的还是挨个添加
    public void Initialize(List<T> all)
    {
        _dict.Clear();
        foreach(var item in all)
        {
            _dict.Add(item.Name, item);
        }
    }

    public void Add(T t)
    {
        _dict.Add(t.Name, t);
    }
    public T GetByName(string name)
    {
        if (!_dict.ContainsKey(name))
        {
            return null;
        }
        return _dict[name];
    }
    //直接把dict上开出来的东西包装成List返还回去
    public List<T> ToList()
    {
        var ret = new List<T>();
        foreach(var kvp in _dict)
        {
            ret.Add(kvp.Value);
        }
        return ret;
    }
}
