/*
 * Keeps a list together with a current position in it, for stepping forward and back through a
 * fixed set of entries. The Index setter wraps one step past either end: setting Count moves to 0
 * and setting -1 moves to the last item, so Index++ and Index-- cycle around. The constructor puts
 * an empty list in place of a null one, logs an empty list, then seeds Index. CurrentEntry and
 * TheEnd read through that same Index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Pages
{
    public class CycleListManager<T>
    {
        /// <summary>
        /// This is the caller's own list, not a copy, so items the caller removes later can leave
        /// Index pointing past the end.
        /// </summary>
        private readonly List<T> _myList;
        private int _index;

        public CycleListManager(List<T> initList, int initValue)
        {
            _myList = initList;

            if (_myList == null)
            {
                _myList = new List<T>();
                Debug.LogError("CycleListManager - CycleListManager: Null list was sended to constructor");
            }
            else if (_myList.Count == 0)
            {
                Debug.LogError("CycleListManager - CycleListManager: Empty list was sended to constructor");
            }

            // Range is checked here rather than left to the setter, so a bad initValue always
            // starts at 0. The setter alone would send a negative value to the last item.
            if (initValue < 0 || initValue >= _myList.Count)
            {
                Debug.LogWarning("CycleListManager - CycleListManager: myList does not have element with number" + initValue + "! First will be setted");
                Index = 0;
            }
            else
            {
                Index = initValue;
            }
        }

        public bool TheEnd
        {
            // On an empty list Index is 0, so this is false, not true.
            get { return (Index == _myList.Count - 1); }
        }

        public T CurrentEntry
        {
            get
            {
                if (_myList == null || _myList.Count == 0)
                {
                    Debug.LogError("CycleListManager: I have empty or uninitializated list!");
                    return default(T);
                }
                // The setter keeps Index below Count, but the shared list can shrink afterwards.
                // In that case the first item is returned instead of throwing.
                if (Index >= _myList.Count)
                {
                    Debug.LogWarning("CycleListManager: myList does not have element with number" + Index + "! First will be returned");
                    return _myList[0];
                }
                return _myList[Index];
            }
        }

        public int Index
        {
            get { return _index; }
            set
            {
                if (_myList == null)
                {
                    Debug.LogError("CycleListManager: I have uninitializated list!");
                    _index = -1;
                    return;
                }

                // Wrap example with Count 3: 3 gives 0 and -1 gives 2. Only single steps land on
                // the other end; 5 also gives 0, not 2.
                if (value >= _myList.Count)
                {
                    Debug.LogWarning("CycleListManager: Value exceeds the list's count. 0 will be set");
                    _index = 0;
                }
                else if (value < 0)
                {
                    Debug.LogWarning("CycleListManager: Value less than 0. Last value will be set");
                    // With an empty list this gives -1.
                    _index = _myList.Count - 1;
                }
                else
                {
                    _index = value;
                }

            }
        }
    }
}
