using System;
using System.Globalization;
using UnityEngine;

public class Datasack : ScriptableObject
{
	bool Persist;
	[SerializeField] string TheValue = "";

	public event Action<Datasack> OnChanged;

	static readonly CultureInfo IC = CultureInfo.InvariantCulture;

	public static Datasack Create(string name, string initialValue, bool persist)
	{
		Datasack ds = CreateInstance<Datasack>();
		ds.name = name;
		ds.Persist = persist;
		ds.TheValue = persist ? PlayerPrefs.GetString(name, initialValue) : initialValue;
		return ds;
	}

	public void Poke()
	{
		if (OnChanged != null)
			OnChanged(this);
	}

	public string Value
	{
		get { return TheValue; }
		set
		{
			value = value ?? "";
			if (Persist && TheValue != value)
			{
				PlayerPrefs.SetString(name, value);
				PlayerPrefs.Save();
			}
			TheValue = value;
			Poke();
		}
	}

	public float fValue
	{
		get { float f; float.TryParse(TheValue, NumberStyles.Float, IC, out f); return f; }
		set { Value = value.ToString(IC); }
	}

	public int iValue
	{
		get { int i; return int.TryParse(TheValue, NumberStyles.Integer, IC, out i) ? i : (int)fValue; }
		set { Value = value.ToString(IC); }
	}

	public bool bValue
	{
		get { return fValue != 0; }
		set { iValue = value ? 1 : 0; }
	}

	public bool bValueIfDifferent
	{
		set { if (bValue != value) bValue = value; }
	}

	public Color colorValue
	{
		get
		{
			string[] p = TheValue.Split(',');
			if (p.Length != 4)
				return Color.white;
			float[] c = new float[4];
			for (int i = 0; i < 4; i++)
				float.TryParse(p[i], NumberStyles.Float, IC, out c[i]);
			return new Color(c[0], c[1], c[2], c[3]);
		}
		set { Value = string.Format(IC, "{0},{1},{2},{3}", value.r, value.g, value.b, value.a); }
	}
}
