/*
 * Makes dst an element-wise copy of src in place, growing it with Add or trimming its tail first.
 * Elements are assigned, so reference types are shared rather than cloned.
 */
using System;
using System.Collections.Generic;

public class ListHelper {
	public static void CopyTo<Type>(List<Type> dst, List<Type> src) {
		if (dst.Count<src.Count) {
			for (int i=0; i<src.Count; i++) {
				if (i<dst.Count) {
					dst[i]	=src[i];
				} else {
					dst.Add(src[i]);
				}
			}
		} else if (dst.Count>src.Count) {
			dst.RemoveRange(src.Count, dst.Count-src.Count);
			for (int i=0; i<src.Count; i++) {
				dst[i]	=src[i];
			}
		} else {
			for (int i=0; i<src.Count; i++) {
				dst[i]	=src[i];
			}
		}
	}
}
