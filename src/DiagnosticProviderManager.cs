/*
 * Keeps diagnostic providers in insertion order and keeps their EventName values unique. Add and
 * Insert check the name by a linear scan first and throw before touching the list. Every other
 * operation passes straight through to the inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Framework.Diagnostics
{
    /// <summary>
    /// Ordered register of providers. Add and Insert reject a provider whose EventName matches one
    /// already held.
    /// </summary>
    public class DiagnosticProviderManager : IList<DiagnosticProvider>
    {
        /// <summary>
        /// Only Add and Insert put items here, so no two entries share an EventName, null included.
        /// </summary>
        private readonly List<DiagnosticProvider> providers = new List<DiagnosticProvider>();

        /// <summary>
        /// The setter throws, so replacing an entry cannot bypass the name check; use RemoveAt then
        /// Insert instead.
        /// </summary>
        public DiagnosticProvider this[int index] { get => providers[index]; set => throw new NotSupportedException(); }
        public int Count => providers.Count;
        public bool IsReadOnly => false;

        /// <summary>
        /// Compares with string ==, which is ordinal and case-sensitive, so "Runtime" and "runtime"
        /// count as different names; this takes O(n) time.
        /// </summary>
        public bool HadName(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].EventName == name)
                {
                    return true;
                }
            }
            return false;
        }

        private void ThrowIfHadName(string name)
        {
            if (HadName(name))
            {
                throw new InvalidOperationException($"The provider named {name} has existed");
            }
        }

        public void Add(DiagnosticProvider item)
        {
            ThrowIfHadName(item.EventName);
            providers.Add(item);
        }

        public void Clear()
        {
            providers.Clear();
        }

        /// <summary>
        /// DiagnosticProvider does not override Equals, so this, IndexOf and Remove match by
        /// reference, not by EventName.
        /// </summary>
        public bool Contains(DiagnosticProvider item)
        {
            return providers.Contains(item);
        }

        public void CopyTo(DiagnosticProvider[] array, int arrayIndex)
        {
            providers.CopyTo(array, arrayIndex);
        }

        public IEnumerator<DiagnosticProvider> GetEnumerator()
        {
            return providers.GetEnumerator();
        }

        public int IndexOf(DiagnosticProvider item)
        {
            return providers.IndexOf(item);
        }

        /// <summary>
        /// A duplicate name throws before any index check, so a bad index with a duplicate name
        /// reports the name.
        /// </summary>
        public void Insert(int index, DiagnosticProvider item)
        {
            ThrowIfHadName(item.EventName);
            providers.Insert(index, item);
        }

        public bool Remove(DiagnosticProvider item)
        {
            return providers.Remove(item);
        }

        public void RemoveAt(int index)
        {
            providers.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
