/*
 * Attribute for methods that records the enum Type passed to its constructor, derived from Unity's
 * PropertyAttribute.
 */
using System;
using UnityEngine;


    [AttributeUsage(AttributeTargets.Method)]
    public class EnumActionAttribute : PropertyAttribute
    {
        public Type enumType;

        public EnumActionAttribute(Type enumType)
        {
            this.enumType = enumType;
        }
    }
