/*
 * Declares TileStore, a component that keeps an ITileFactory given to its constructor, and the
 * IceTileFactory class.
 */
using UnityEngine;

public class TileStore : MonoBehaviour
{
  private ITileFactory _factory;

	private TileStore( ITileFactory Factory )
	{
	  _factory = Factory;
	}

  public ITileProvide TileOrder()
  {
    return null;
  }
}

public class IceTileFactory
{
}
