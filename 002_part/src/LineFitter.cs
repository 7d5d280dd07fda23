using System;
namespace Msf.Geometry;

public
// Instances of this class are used to calculate the least-squares
// line fit for points in 2 dimensional space.
class LineFitter {
    // The origin.
    private Point origin;

    // The following are set in TryFit
    private double sumXX;
    private double sumXY;
    private double sumYY;
    private bool isDegenerate = false;
    private double slope;
    private int count;



    public bool IsDegenerate { get => isDegenerate; private set => isDegenerate = value; }
    // The (numerical) slope of the line 
    public double Slope { get => slope; private set => slope = value; }
    public int Count { get => count; private set => count = value; }
    public Point Centroid => origin;

    public LineFitter(double x, double y) {
        Reset(x, y);
    }

    // Initialize the fit with a new origin.
    public void Reset(double x, double y) {
        origin.fge = x;
        origin.j = y;
        sumYY = 0.0;
        sumXY = 0.0;
        sumXX = 0;
        IsDegenerate = false;
        Slope = 0;
        Count = 0;
    }

    // Add a point given by its coordinates to the fit.
    public void AddSample(double x, double y) {
        double num1 = x - origin.fge;
        double num2 = y - origin.j;
        sumXX += num1 * num1;
        sumYY += num2 * num2;
        sumXY += num1 * num2;
        Count += 1;
    }

    // Add a point to the fit.
    public void AddPoint(in Point point) {
        double num1 = point.fge - origin.fge;
        double num2 = point.j - origin.j;
        sumXX += num1 * num1;
        sumYY += num2 * num2;
        sumXY += num1 * num2;
        Count += 1;
    }
        

    // Add the X and Z coordinates of a 3D point to the fit.
    public void AddXzPoint(in Point3 point) {
        double num1 = point.fhr - origin.fge;
        double num2 = point.fht - origin.j;
        sumXX += num1 * num1;
        sumYY += num2 * num2;
        sumXY += num1 * num2;
        Count += 1;
    }

    // Add the Y and Z coordinates of a 3D point to the fit.
    public void AddYzPoint(in Point3 point) {
        double num1 = point.fhs - origin.fge;
        double num2 = point.fht - origin.j;
        sumXX += num1 * num1;
        sumYY += num2 * num2;
        sumXY += num1 * num2;
        Count += 1;
    }

    // Calculate the least squares fit, return true on success. Returns
    // false if fewer than two points are associated with the fit.
    public bool TryFit() {
        int num = Count;
        if (num <= 1) {
            Slope = 0.0;
        } else {
            // The sums are turned into means in place. A second call, or samples added after it,
            // works on values that are already averaged. Reset starts a fresh fit.
            sumXX = sumXX / Count;
            sumYY = sumYY / Count;
            sumXY /= (double) Count;

            if (sumXY != 0.0) {
                // The sums are spread terms about the origin. Taking the + root gives the
                // direction of largest spread, so distance is measured perpendicular to the line.
                // For (1,1) and (2,2) about (0,0), all three means are 2.5, num3 is 25 and the
                // slope is (0+5)/5 = 1.
                double num3 = (sumXX - sumYY) * (sumXX - sumYY) + 4.0 * sumXY * sumXY;
                // Choose the greatest numeric slope
                Slope = (sumYY - sumXX + Math.Sqrt(num3)) / (2.0 * sumXY);
                IsDegenerate = false;
            } else {
                // With no cross term the spread lies along one axis. A larger Y spread means a
                // vertical line, which has no slope. Slope keeps its earlier value and Predict
                // returns 0.
                if (sumXX < sumYY) {
                    IsDegenerate = true;
                    return true;
                }
                Slope = 0.0;
                IsDegenerate = false;
            }
            return true;
        }
        return false;
    }

    // Return the Y coordinate for the least squared fit line at the
    // given X coordinate.
    public double Predict(double x) {
        if (IsDegenerate)
            return 0.0;
        
        // The line always passes through the Reset point, because all sums are taken about it.
        // With slope 2 and origin (1,1), x = 3 gives 5.
        return Slope * (x - origin.fge) + origin.j;

    }

    public override string ToString() {
        return string.Format(Messages.a(37392), origin, Slope);
    }
}
