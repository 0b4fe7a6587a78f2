/*
 * ScriptableObject holding XOR-masked strings alongside a list of Vector2 offsets; DecodeString
 * unmasks every string in place once, then forces a garbage collection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 実行中にエクセル読み込みで使う。
/// </summary>
public class ExcelReadData : ScriptableObject {
	
	public List<Vector2> m_offset;
	public List<string> m_data;
	bool m_decodeFinish;
	
	public ExcelReadData() {
		m_data = new List<string>();
		m_offset = new List<Vector2>();
		m_decodeFinish = false;
	}
	
	public void DecodeString() {
		
		// The flag matters because the XOR is its own inverse: a second pass would mask the
		// strings again.
		if(!m_decodeFinish) {
			for(int i=0; i<m_data.Count; ++i) {
				m_data[i] = GameFnc.StringDecode(m_data[i]);
			}

            System.GC.Collect();

            m_decodeFinish = true;
		}
	}
}
