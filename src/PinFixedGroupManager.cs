using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pins that never move (the airports of the world map) sorted into cells of cellDegrees by
/// cellDegrees of latitude and longitude, the columns wrapping round the longitudeSpan of the map,
/// so that the map manager finds the pins near a tap without going through all of them.
/// </summary>
public class PinFixedGroupManager
{
	private int cellDegrees;
	private int columns;
	private Dictionary<int, List<MapPin>> cells = new Dictionary<int, List<MapPin>>();

	public PinFixedGroupManager(int _cellDegrees, int longitudeSpan)
	{
		cellDegrees = _cellDegrees;
		columns = longitudeSpan / cellDegrees;
	}

	public void Add(MapPin pin)
	{
		int key = Key(Column(pin.Longitude), Row(pin.Latitude));
		List<MapPin> cell;
		if (!cells.TryGetValue(key, out cell))
		{
			cell = new List<MapPin>();
			cells.Add(key, cell);
		}
		cell.Add(pin);
	}

	/// <summary>
	/// The pins of every cell that the square of radiusDegrees around the point reaches.
	/// </summary>
	public List<MapPin> PinsAround(float latitude, float longitude, float radiusDegrees)
	{
		List<MapPin> pins = new List<MapPin>();
		int firstColumn = Column(longitude - radiusDegrees);
		int lastColumn = Column(longitude + radiusDegrees);
		if (lastColumn - firstColumn >= columns)
		{
			firstColumn = 0;
			lastColumn = columns - 1;
		}
		for (int column = firstColumn; column <= lastColumn; column++)
		{
			for (int row = Row(latitude - radiusDegrees); row <= Row(latitude + radiusDegrees); row++)
			{
				List<MapPin> cell;
				if (cells.TryGetValue(Key(column, row), out cell))
				{
					pins.AddRange(cell);
				}
			}
		}
		return pins;
	}

	private int Column(float longitude)
	{
		return Mathf.FloorToInt((longitude + 180f) / cellDegrees);
	}

	private int Row(float latitude)
	{
		return Mathf.FloorToInt((latitude + 90f) / cellDegrees);
	}

	private int Key(int column, int row)
	{
		return row * columns + ((column % columns) + columns) % columns;
	}
}
