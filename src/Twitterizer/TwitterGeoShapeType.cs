namespace Twitterizer
{
    /// <summary>
    /// Twitter GeoShape type
    /// </summary>
    public enum TwitterGeoShapeType
    {
        Point,
        LineString,
        Polygon,
        CircleByCenterPoint
    }
}
