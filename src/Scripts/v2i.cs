// integer 2-vector with value equality (a HashSet / Dictionary key)
public record struct v2i(int x, int y)
{
	public static v2i zero { get { return new v2i(0, 0); } }

	// dir4: 0 = +y, 1 = +x, 2 = -y, 3 = -x
	public v2i AtDir4(int dir4, int dist)
	{
		switch (dir4 & 3)
		{
		case 0: return new v2i(x, y + dist);
		case 1: return new v2i(x + dist, y);
		case 2: return new v2i(x, y - dist);
		default: return new v2i(x - dist, y);
		}
	}
}
