using SimpleJSON;
using System;

public enum Mode { Normal, Hight }

/// <summary>
/// Objet de la carte lié à un noeud, mis en avant quand son menu est sélectionné
/// </summary>
public class MapObject
{
    public Mode CurrentMode { get; private set; }

    public void SetMode(Mode pMode)
    {
        CurrentMode = pMode;
    }
}

/// <summary>
/// Tracé d'un itinéraire, points [longitude, latitude]
/// </summary>
public class Track : MapObject
{
    private const double EarthRadius = 6371; //km

    public double Distance { get; private set; } //km

    public Track(JSONNode pPoints)
    {
        //Somme des distances orthodromiques entre points successifs
        for (int i = 1; i < pPoints.Count; i++)
        {
            double lat1 = ToRadians(pPoints[i - 1][1].AsFloat);
            double lat2 = ToRadians(pPoints[i][1].AsFloat);
            double dLon = ToRadians(pPoints[i][0].AsFloat - pPoints[i - 1][0].AsFloat);
            double a = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            Distance += 2 * EarthRadius * Math.Asin(Math.Sqrt(a));
        }
    }

    private static double ToRadians(double pDegrees)
    {
        return pDegrees * Math.PI / 180;
    }
}
