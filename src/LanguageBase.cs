/*
 * Declares an empty base class with no fields, methods or behavior.
 */
using UnityEngine;


public class LanguageBase 
{
}
