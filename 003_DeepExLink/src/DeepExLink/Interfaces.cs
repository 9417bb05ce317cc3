/*
 * Declares contracts for name and tag accessors, index-based point lookup, and a generic
 * identifier getter and setter.
 */
using System.Collections.Generic;

namespace DeepExLink
{
    public interface IUniqueKey
    {
        string getName();
        void setName(string newName);

        string getTag();
        void setTag(string newKey);
    }
}

namespace ValriLix
{
    public interface VertexProvider
    {
        ValriLix.sVector3 GetPointByIndex(int index);
        List<int> GetPointIndicesList();
    }

    public interface IUniqueId<T>
    {
        T GetID();
        void SetID(T newId);
    }
}
