/*
 * Maps protocol ids to message types and back, using two pairs of parallel lists: one pair for
 * received protocols and one for sent. A lookup finds the key's position in one list with IndexOf
 * and reads the same position in its partner, so each id must sit at the same index as its type.
 * The Contain methods let callers check for a key before a lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;

namespace Proto
{
    public class ProtoDic
    {
        static private List<int> _protoRecId = new List<int>();//协议返回值集合
        static private List<Type> _protoRecType = new List<Type>();//协议返回类型集合
        static private List<int> _protoSendId = new List<int>();//协议发送值集合
        static private List<Type> _protoSendType = new List<Type>();//协议发送类型集合

        /// <summary>
        /// A missing id makes IndexOf return -1, and the list indexer then throws
        /// ArgumentOutOfRangeException; with duplicate ids, the first match wins. The other three
        /// lookups behave the same way.
        /// </summary>
        public static Type GetProtoTypeBySendProtoId(int protoId)
        {
            int index = _protoSendId.IndexOf(protoId);
            return _protoSendType[index];
        }
        public static int GetProtoIdBySendProtoType(Type type)
        {
            int index = _protoSendType.IndexOf(type);
            return _protoSendId[index];
        }
        public static Type GetProtoTypeByRecProtoId(int protoId)
        {
            int index = _protoRecId.IndexOf(protoId);
            return _protoRecType[index];
        }
        public static int GetProtoIdByRecProtoType(Type type)
        {
            int index = _protoRecType.IndexOf(type);
            return _protoRecId[index];
        }

        /// <summary>
        /// Returns the result of List.Contains, a linear scan like the lookups, so it is the check
        /// to make before calling a lookup that would otherwise throw.
        /// </summary>
        public static bool ContainSendProtoId(int protoId)
        {
            if (_protoSendId.Contains(protoId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool ContainSendProtoType(Type type)
        {
            if (_protoSendType.Contains(type))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool ContainRecProtoId(int protoId)
        {
            if (_protoRecId.Contains(protoId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public static bool ContainRecProtoType(Type type)
        {
            if (_protoRecType.Contains(type))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
