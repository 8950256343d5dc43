/*
 * Builds instances by calling the delegate supplied at construction.
 */
using System;

public class CustomFactory<T> : IFactory<T>
{
    protected Func<T> mAllocMethod;

    public CustomFactory(Func<T> func)
    {
        mAllocMethod = func;
    }

    public T Create()
    {
        return mAllocMethod();
    }
}
