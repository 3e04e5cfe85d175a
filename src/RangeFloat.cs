/*
 * Serializable min and max pair; ToString prints both with two decimals, for example "(1.00 ->
 * 2.50)".
 */
using System;
using UnityEngine;

[Serializable]
public class RangeFloat {
	public float min;
	public float max;
	
	public RangeFloat(float min, float max) {
		this.min = min;
		this.max = max;
	}
	
	public override string ToString() {
		return "(" + min.ToString("F2") + " -> " + max.ToString("F2") + ")";
	}
}
