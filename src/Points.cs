using System;

/// <summary>
/// A pair of indices. BoardState keys availableMoves by grid cell (row, column) and stores lines
/// as (square index, line index).
/// </summary>
public struct Points : IEquatable<Points>
{
    public int X;
    public int Y;

    public Points(int x, int y)
    {
        X = x;
        Y = y;
    }

    // Equals and GetHashCode are what Dictionary uses for a key.
    public bool Equals(Points other)
    {
        return X == other.X && Y == other.Y;
    }

    public override bool Equals(object obj)
    {
        return obj is Points && Equals((Points)obj);
    }

    public override int GetHashCode()
    {
        return (X * 397) ^ Y;
    }
}
