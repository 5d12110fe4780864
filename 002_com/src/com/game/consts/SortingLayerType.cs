/*
 * Holds sorting layer names as strings; Unity resolves them by name, so each must match a layer
 * defined in the project.
 */
namespace com.game.consts
{
    public class SortingLayerType
    {
      public const string BACKGROUND_LAYER = "Background";
      public const string ROAD_BACKGROUND_LAYER = "RoadBackground";
      public const  string ROAD_GROUND = "Roadground";
      public const  string ROAD_FOR_ROUND_LAYER = "RoadgroundUp";
      public const  string FOREGROUND = "Foreground";
      public const  string Default = "Default";
    }
}
