/*
 * A model's facing in eighths of a turn, as BaseDisplay.ChangeDire takes it.
 */
public enum Direction2D
{
    Down = 3
}
