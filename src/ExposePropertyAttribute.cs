/*
 * Marker attribute for properties; it holds no data or behaviour.
 */
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : System.Attribute
{
	public ExposePropertyAttribute(){}
}
