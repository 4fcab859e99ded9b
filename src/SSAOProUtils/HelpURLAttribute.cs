/*
 * Declares an attribute for classes only that accepts a URL but stores nothing.
 */
using System;
using UnityEngine;

namespace SSAOProUtils
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class HelpURLAttribute : Attribute
    {
        // Constructors
        public HelpURLAttribute(string url)
        {
        }
    }
}
