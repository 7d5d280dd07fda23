using System;
using System.Linq;
namespace Msf.Geometry;

public
// Instances of this class are used to calculate the least-squares
// plane fit for points in 3 dimensional space.
class PlaneFitter {
    // The normal and the origin.
    private Point3 normal;
    private Point3 origin;

    // The following are set in TryFit.
    private double sumXX;
    private double sumXY;
    private double sumXZ;
    private double sumYY;
    private double sumYZ;
    private double sumZZ;
    private int count;



    // The number of points used to make the Fit.
    public int Count { get => count; private set => count = value; }
    public Point3 Normal => normal;
    public Point3 Centroid => origin;

    public Plane Plane {
        get {
            Point3 centroid = Centroid;
            Point3 planeNormal = Normal;
            return new Plane(in centroid, in planeNormal);
        }
    }

    public PlaneFitter(double x, double y, double z) {
        Reset(x, y, z);
    }

    public PlaneFitter(in Point3 point) {
        ResetFrom(in point);
    }

    // Initializes the fit with a new origin, using the X, Y and Z values
    // provided.
    public void Reset(double x, double y, double z) {
        sumXX = 0.0;
        sumXY = 0.0;
        sumXZ = 0.0;
        sumYY = 0.0;
        sumYZ = 0.0;
        sumZZ = 0.0;
        Count = 0;
        normal.fhr = 0.0;
        normal.fhs = 0.0;
        origin.fhr = x;
        origin.fhs = y;
        origin.fht = z;
    }

    // Initializes the fit with a new origin, copying the x, y and z values from
    // the point provided.
    public void ResetFrom(in Point3 point) {
        Reset(point.fhr, point.fhs, point.fht);
    }

    // Add a point X,Y,Z to the fit.
    public void AddSample(double x, double y, double z) {
        double num1 = x - origin.fhr;
        double num2 = y - origin.fhs;
        double num3 = z - origin.fht;
        sumXX += num1 * num1;
        sumXY += num1 * num2;
        sumXZ += num1 * num3;
        sumYY += num2 * num2;
        sumYZ += num2 * num3;
        sumZZ += num3 * num3;
        Count += 1;
    }

    // Calculate the least squares fit, return true on sucesss. Returns false
    // if fewer than two points are associated with the fit.
    public bool TryFit() {
        int num = Count;
        if (num > 1) {
            // The sums are turned into means in place. Calling again, or adding samples
            // afterwards, reuses averaged values. Reset starts over.
            sumXX = sumXX / Count;
            sumXY = sumXY / Count;
            sumXZ /= Count;
            sumYY /= Count;
            sumYZ /= Count;
            sumZZ /= Count;
            double[][] numArray = new double[3][] {new double[3], new double[3], new double[3]};
            numArray[0][0] = sumXX;
            numArray[1][0] = sumXY;
            numArray[2][0] = sumXZ;
            numArray[0][1] = sumXY;
            numArray[1][1] = sumYY;
            numArray[2][1] = sumYZ;
            numArray[0][2] = sumXZ;
            numArray[1][2] = sumYZ;
            numArray[2][2] = sumZZ;
            // Column 2 holds the eigenvector of the smallest eigenvalue, the direction of least
            // spread, which is the plane normal. It has unit length, because only reflections and
            // rotations built it. Its sign is not fixed.
            PlaneFitter.Tridiagonalize(numArray);
            normal.fhr = numArray[0][2];
            normal.fhs = numArray[1][2];
            normal.fht = numArray[2][2];
            return true;
        }
        // With fewer than two samples the normal is zero, so ZAt, XAt and YAt all return 0.
        normal.fhr = normal.fhs = normal.fht = 0.0;
        return false;
    }

    // Calculates the z coordinate for the fit plane at the given x and y
    // coordinates.
    public double ZAt(double x, double y) {
        // This solves normal·(p - origin) = 0 for z. A zero Z component means the plane runs
        // parallel to the Z axis and has no single z, so 0.0 is returned. Normal (1,0,1) through
        // (0,0,0) gives z = -2 at x = 2.
        if (normal.fht != 0.0)
            return (normal.fhr * (x - origin.fhr) + normal.fhs * (y - origin.fhs)) / -normal.fht + origin.fht;
        
        return 0.0;
    }

    // Calculates the x coordinate for the fit plane at the given y and z
    // coordinates.
    public double XAt(double y, double z) {
        if (normal.fhr != 0.0)
            return (normal.fhs * (y - origin.fhs) + normal.fht * (z - origin.fht)) / -normal.fhr + origin.fhr;
        
        return 0.0;
    }

    // Calculates the y coordinate for the fit plane at the given x and z
    // cordinates.
    public double YAt(double x, double z) {
        if (normal.fhs != 0.0)
            return (normal.fhr * (x - origin.fhr) + normal.fht * (z - origin.fht)) / -normal.fhs + origin.fhs;
        
        return 0.0;
    }

    public override string ToString() {
        return string.Format(Messages.a(37382), origin, normal);
    }

    // Reduces the symmetric 3x3 matrix to tridiagonal form and computes its
    // eigenvectors. Upon return the columns of the matrix hold the eigenvectors,
    // sorted by descending eigenvalue.
    internal static void Tridiagonalize(double[][] matrix) {
        double[] diagonal = new double[3];
        double[] offDiagonal = new double[3];
        // The upper triangle is read before the matrix is overwritten below. The lower triangle is
        // never read.
        double a00 = matrix[0][0];
        double a01 = matrix[0][1];
        double a02 = matrix[0][2];
        double a11 = matrix[1][1];
        double a12 = matrix[1][2];
        double a22 = matrix[2][2];
        diagonal[0] = a00;
        offDiagonal[2] = 0.0;
        // The matrix now becomes the orthogonal transform, a reflection or the identity. The
        // rotations in SolveTridiagonal build on it, so its columns end up as eigenvectors of the
        // input.
        matrix[0][0] = 1.0;
        matrix[0][1] = 0.0;
        matrix[0][2] = 0.0;
        matrix[1][0] = 0.0;
        matrix[2][0] = 0.0;
        if (!MathUtil.c(a02)) {
            // Normalising (a01, a02) makes the lower 2x2 block a reflection. Applying it on both
            // sides removes the a02 entry.
            double length = Math.Sqrt(a01 * a01 + a02 * a02);
            a01 /= length;
            a02 /= length;
            double q = 2.0 * a01 * a12 + a02 * (a22 - a11);
            diagonal[1] = a11 + a02 * q;
            diagonal[2] = a22 - a02 * q;
            offDiagonal[0] = length;
            offDiagonal[1] = a12 - a01 * q;
            matrix[1][1] = a01;
            matrix[1][2] = a02;
            matrix[2][1] = a02;
            matrix[2][2] = -a01;
        } else {
            // This branch treats the matrix as already tridiagonal, and a02 is not used.
            diagonal[1] = a11;
            diagonal[2] = a22;
            offDiagonal[0] = a01;
            offDiagonal[1] = a12;
            matrix[1][1] = 1.0;
            matrix[1][2] = 0.0;
            matrix[2][1] = 0.0;
            matrix[2][2] = 1.0;
        }
        SolveTridiagonal(matrix, diagonal, offDiagonal);
        SortByEigenvalue(matrix, diagonal);
    }

    // Computes the eigenvalues and eigenvectors of a symmetric tridiagonal
    // matrix by the QL algorithm with implicit shifts.
    private static void SolveTridiagonal(double[][] vectors, double[] diagonal, double[] offDiagonal) {
        int index1 = 0;
        while (index1 < 3) {
            int index2 = 0;
            // Each eigenvalue gets at most 32 shifted sweeps. If they run out, the method returns
            // with the values reached so far and the caller is not told.
            while (index2 < 32) {
                int index3;
                for (index3 = index1; index3 <= 1; ++index3) {
                    double num1 = Math.Abs(diagonal[index3]) + Math.Abs(diagonal[index3 + 1]);
                    double num2 = Math.Abs(offDiagonal[index3]) + num1;
                    // An off-diagonal entry counts as zero when adding it leaves the sum of its
                    // neighbouring diagonal magnitudes unchanged, e.g. 1e-20 next to diagonals of
                    // 1.
                    if (num2 == num1)
                        break;
                }
                if (index3 == index1)
                    break;
                double num3 = (diagonal[index1 + 1] - diagonal[index1]) / (2.0 * offDiagonal[index1]);
                double num4 = Math.Sqrt(num3 * num3 + 1.0);
                // The sign of the root follows num3, so the denominator grows in magnitude instead
                // of cancelling.
                double num5 = num3 >= 0.0 ? diagonal[index3] - diagonal[index1] + offDiagonal[index1] / (num3 + num4) : diagonal[index3] - diagonal[index1] + offDiagonal[index1] / (num3 - num4);
                double num6 = 1.0;
                double num7 = 1.0;
                double num8 = 0.0;
                for (int index5 = index3 - 1; index5 >= index1; --index5) {
                    double num9 = num6 * offDiagonal[index5];
                    double num10 = num7 * offDiagonal[index5];
                    // Dividing by the larger of the two values forms the cosine and sine without
                    // overflow.
                    if (Math.Abs(num9) >= Math.Abs(num5)) {
                        num7 = num5 / num9;
                        num4 = Math.Sqrt(num7 * num7 + 1.0);
                        offDiagonal[index5 + 1] = num9 * num4;
                        num6 = 1.0 / num4;
                        num7 *= num6;
                    } else {
                        num6 = num9 / num5;
                        num4 = Math.Sqrt(num6 * num6 + 1.0);
                        offDiagonal[index5 + 1] = num5 * num4;
                        num7 = 1.0 / num4;
                        num6 *= num7;
                    }
                    num5 = diagonal[index5 + 1] - num8;
                    num4 = (diagonal[index5] - num5) * num6 + 2.0 * num10 * num7;
                    num8 = num6 * num4;
                    diagonal[index5 + 1] = num5 + num8;
                    num5 = num7 * num4 - num10;
                    // This applies the same rotation to columns index5 and index5 + 1 of the
                    // eigenvector matrix.
                    for (int index6 = 0; index6 < 3; ++index6) {
                        double num11 = vectors[index6][index5 + 1];
                        vectors[index6][index5 + 1] = num6 * vectors[index6][index5] + num7 * num11;
                        vectors[index6][index5] = num7 * vectors[index6][index5] - num6 * num11;
                    }
                }
                diagonal[index1] -= num8;
                offDiagonal[index1] = num5;
                offDiagonal[index3] = 0.0;
                ++index2;
            }
            if (index2 == 32)
                return;
            ++index1;
        }
    }

    // Sorts the eigenvalues in descending order, moving the eigenvector
    // columns along with them.
    private static void SortByEigenvalue(double[][] vectors, double[] eigenvalues) {
        for (int index1 = 0; index1 < 2; ++index1) {
            int index2 = 2;
            while (index2 > index1) {
                double num1 = eigenvalues[index2];
                double num2 = eigenvalues[index2 - 1];
                // Columns move with their eigenvalue so each vector stays paired. TryFit relies on
                // the smallest one ending in column 2.
                if (num1 > num2) {
                    Swap(ref eigenvalues[index2], ref eigenvalues[index2 - 1]);
                    Swap(ref vectors[0][index2], ref vectors[0][index2 - 1]);
                    Swap(ref vectors[1][index2], ref vectors[1][index2 - 1]);
                    Swap(ref vectors[2][index2], ref vectors[2][index2 - 1]);
                }
                --index2;
            }
        }
    }

    private static void Swap(ref double first, ref double second) {
        double temp = first;
        first = second;
        second = temp;
    }
}
