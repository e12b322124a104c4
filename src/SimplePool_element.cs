using UnityEngine;

/// <summary>
/// A pooled cell: the pool sets Data, then calls Instantiate so the cell draws it.
/// </summary>
public abstract class SimplePool_element<T> : MonoBehaviour
{
    internal SimplePool<T> pool;

    public T Data { get; internal set; }

    public virtual void Instantiate() { }

    /// <summary>
    /// Leaves the pool and removes the cell's object.
    /// </summary>
    public void Destroy()
    {
        if (pool != null) pool.Remove(this);
        pool = null;
        Object.Destroy(gameObject);
    }
}
