using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one cloned prefab cell per data entry under a parent; cells are keyed by their data and
/// redraw (Instantiate) whenever the pool hands them data.
/// </summary>
public class SimplePool<T>
{
    GameObject prefab;
    Transform parent;
    bool worldPositionStays;
    List<SimplePool_element<T>> elements = new List<SimplePool_element<T>>();

    public int element_using_count { get { return elements.Count; } }

    public SimplePool(GameObject prefab, Transform parent, bool worldPositionStays = false)
    {
        this.prefab = prefab;
        this.parent = parent;
        this.worldPositionStays = worldPositionStays;
    }

    /// <summary>
    /// Cell i shows list[i]; missing cells are made, cells beyond the list are destroyed.
    /// </summary>
    public void Use_withList(List<T> list) { Use_withList(list, parent); }

    public void Use_withList(List<T> list, Transform parent)
    {
        while (elements.Count > list.Count) elements[elements.Count - 1].Destroy();
        for (int i = 0; i < list.Count; i++)
        {
            if (i < elements.Count) Set(elements[i], list[i], parent);
            else Add_Use(list[i], parent);
        }
    }

    public void Add_Use(T data) { Add_Use(data, parent); }

    void Add_Use(T data, Transform parent)
    {
        GameObject go = Object.Instantiate(prefab);
        SimplePool_element<T> element = go.GetComponent<SimplePool_element<T>>();
        element.pool = this;
        elements.Add(element);
        Set(element, data, parent);
    }

    void Set(SimplePool_element<T> element, T data, Transform parent)
    {
        element.transform.SetParent(parent, worldPositionStays);
        element.transform.SetAsLastSibling();
        element.gameObject.SetActive(true);
        Object o = data as Object;
        element.name = o != null ? o.name : "" + data;
        element.Data = data;
        element.Instantiate();
    }

    public SimplePool_element<T> Get_Element(T data)
    {
        return elements.Find(e => EqualityComparer<T>.Default.Equals(e.Data, data));
    }

    public void Destroy_All()
    {
        while (elements.Count > 0) elements[0].Destroy();
    }

    internal void Remove(SimplePool_element<T> element) { elements.Remove(element); }
}
