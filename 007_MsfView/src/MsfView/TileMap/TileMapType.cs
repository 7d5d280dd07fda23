/*
 * Identifies the tile map sources: GsiMap, MapBoxStreets and MapBoxSatellite.
 */
namespace MsfView.TileMap
{
	public enum TileMapType
	{
		GsiMap, MapBoxStreets, MapBoxSatellite
	}
}
