/*
 * Converts angles between decimal degrees and a packed form that holds degrees, minutes and
 * seconds in one double as dd.mmss, with minutes scaled by 1/100 and seconds by 1/10000. It also
 * formats and parses degree-minute-second text. Each numeric conversion sets the sign aside,
 * splits the absolute value with Math.Floor, and puts the sign back at the end. FormatDms calls
 * ToPackedDms before splitting the value into display fields. ParseCoordinate builds a packed
 * value from text and passes it to FromPackedDms.
 */
using System;
namespace Msf.Geometry;

/// <summary>
/// 度分秒形式（dddmm.ss）と十進法の度の相互変換を行う機能。
/// </summary>
public static class Coordinates
{
    /// <summary>
    /// 度分秒形式（dd.mmss）の値を十進法の度に変換する。
    /// </summary>
    /// <param name="angle">度分秒形式の値</param>
    /// <param name="isLatitude">true=緯度 false=経度</param>
    public static double FromPackedDms(double angle, bool isLatitude)
    {
        //NEGATIVEチェック
        double nega = Math.Sign(angle);
        angle = Math.Abs(angle);

        double degree = Math.Floor(angle);
        angle = (angle - degree) * 100;
        double minute = Math.Floor(angle);
        double second = (angle - minute) * 100;
        // Floating-point error can make a whole minute arrive as the previous minute with a second
        // near 100. For example, a fraction of .2999999 gives minute 29 and second 99.9999…, and
        // this check carries that second into the minute.
        if (second >= 99.999999)
        {
            ++minute;
            second -= 99.999999;
        }

        // Example: 35.3030 gives degree 35, minute 30 and second 30, so the result is 35 + 0.5 +
        // 0.008333 = 35.508333.
        angle = degree + minute / 60 + second / 3600;
        angle = MathUtil.DecimalComma6(angle);

        // Latitude and longitude both keep their sign.
        return angle * nega;
    }

    /// <summary>
    /// 十進法の度を度分秒形式（dd.mmss）の値に変換する。
    /// </summary>
    /// <param name="degree">十進法の度</param>
    public static double ToPackedDms(double degree)
    {
        double value = MathUtil.DecimalComma6(degree);
        // The sign is set aside so Math.Floor splits a non-negative degree; it is put back on the
        // packed result.
        double sign = Math.Sign(value);
        value = Math.Abs(value);
        // Example: 12.6653 gives deg 12. Then 0.6653*60 = 39.918, so minute is 39, and 0.918*60 =
        // 55.08 seconds. The packed result is about 12.395508.
        double deg = Math.Floor(value);
        value = (value - deg) * 60;
        double minute = Math.Floor(value);
        double second = (value - minute) * 60;

        //桁上げ
        if (second > 59.99999999)
        {
            ++minute;
            second -= 59.99999999;
        }

        return sign * (deg + minute / 100 + second / 10000);
    }

    /// <summary>
    /// 度分形式（dd.mmmm、分は十進）の値を、分の小数部を60進に変換した値にする。
    /// </summary>
    /// <param name="degreeMinute">度分形式の値</param>
    public static double ToPackedMinutes(double degreeMinute)
    {
        double sign = Math.Sign(degreeMinute);
        degreeMinute = Math.Abs(degreeMinute);
        double temp1 = Math.Floor(degreeMinute);
        degreeMinute = (degreeMinute - temp1) * 100;
        double temp2 = Math.Floor(degreeMinute);
        // The decimal fraction of a minute becomes seconds divided by 100, so the result is deg +
        // min/100 + sec/10000. For example, 12.3050 gives minute 30 and 0.5*60/100 = 0.30, which
        // returns 12.3030.
        double temp3 = (degreeMinute - temp2) * 60 / 100;

        return sign * (temp1 + (temp2 + temp3) / 100);
    }

    /// <summary>
    /// 度分形式（dd.mm）の値の分の小数部を、十進に変換した値にする。
    /// </summary>
    /// <param name="degreeMinute60">度分形式の値</param>
    public static double FromPackedMinutes(double degreeMinute60)
    {
        double sign = Math.Sign(degreeMinute60);
        degreeMinute60 = Math.Abs(degreeMinute60);
        double temp1 = Math.Floor(degreeMinute60);
        degreeMinute60 = (degreeMinute60 - temp1) * 100;
        double temp2 = Math.Floor(degreeMinute60);
        // This reverses ToPackedMinutes. For 12.3030 the fraction 0.30 divided by 60 is 0.005, so
        // the result is 12 + 0.30 + 0.005 = 12.305.
        double temp3 = (degreeMinute60 - temp2) / 60;

        return sign * (temp1 + temp2 / 100 + temp3);
    }

    /// <summary>
    /// 十進法の度を、60進法の度分秒表記の文字列に変換する。
    /// （12.6653 → 12°39′55″）
    /// </summary>
    /// <param name="degree">dd.dddddd</param>
    /// <param name="decimalDigits">秒の少数部の桁数</param>
    /// <param name="roundResult">端数処理の方法</param>
    /// <returns>度分秒表記の文字列</returns>
    public static string FormatDms(double degree,
        int decimalDigits,
        FormatStyle roundResult = FormatStyle.Round)
    {
        //度取得
        double angle = ToPackedDms(Math.Abs(degree));
        double deg = Math.Floor(angle);
        angle = (angle - deg) * 100;

        //分取得
        double minute = Math.Floor(angle);
        angle -= minute;

        //秒取得
        double second = MathUtil.RoundWithSignificantFigures(angle * 100, decimalDigits, roundResult);
        if (second >= 59.9999999999)
        {
            //四捨五入により、秒=60となる場合
            second -= 60;
            ++minute;
        }

        if (minute >= 59.9999999999)
        {
            //四捨五入により分 = 60となる場合
            minute -= 60;
            ++deg;
        }

        double byouSeisuu = Math.Floor(second);

        //秒（小数部）取得
        string secsFormat = string.Format("{{0:F{0}}}", decimalDigits);
        string seconds = string.Format(secsFormat, second - byouSeisuu);

        // When the formatted fraction has no '.', as with decimalDigits 0, no fractional part is
        // appended. Otherwise the text from '.' onward follows the whole seconds.
        int byouShousuuIndex = seconds.IndexOf(".", System.StringComparison.Ordinal);
        string secondOfSmallerPart = (byouShousuuIndex != -1)
            ? seconds.Substring(byouShousuuIndex)
            : string.Empty;

        //基本書式
        return string.Format("{4}{0}°{1}′{2:D2}{3}″",
            (int)(deg),
            (int)(minute),
            (int)(byouSeisuu),
            secondOfSmallerPart,
            degree < 0 ? "-" : string.Empty);
    }

    /// <summary>
    /// 入力された文字列を度数に変換する
    /// （算出値はDegree(°)）
    /// </summary>
    /// <param name="dms">入力文字列</param>
    /// <returns>算出した度数</returns>
    public static double ParseCoordinate(string dms)
    {
        //直接コンバート
        double degree;
        // Plain numeric input is read as packed dd.mmss, not as decimal degrees, so 35.3030
        // returns 35.508333.
        if (double.TryParse(dms, out degree))
        {
            return FromPackedDms(degree, true);
        }

        //区切り文字で分割
        string[] temps = dms.Split(new[]
        {
            '\x20',
            ',',
            '/',
            '\xff9f',
            '\'',
            '"',
            '°',
            '′',
            '″',
            '度',
            '分',
            '秒'
        }, StringSplitOptions.RemoveEmptyEntries);

        //度分秒形式
        if (temps.Length >= 3)
        {
            double d;
            // A piece that does not parse counts as 0 instead of rejecting the whole input. Pieces
            // after the third are ignored.
            if (!double.TryParse(temps[0], out d))
            {
                d = 0;
            }

            double m;
            if (!double.TryParse(temps[1], out m))
            {
                m = 0;
            }

            double s;
            if (!double.TryParse(temps[2], out s))
            {
                s = 0;
            }

            // The fields are packed without range checks, so a minute of 75 passes through and
            // adds 75/60 of a degree.
            return FromPackedDms(d + m / 100 + s / 10000, true);
        }

        //度分形式
        if (temps.Length >= 1)
        {
            double d;
            if (!double.TryParse(temps[0], out d))
            {
                d = 0;
            }

            double m;
            // A single piece is read as whole degrees with minute 0.
            if (temps.Length < 2 || !double.TryParse(temps[1], out m))
            {
                m = 0;
            }

            return FromPackedDms(d + m / 100, true);
        }

        return 0;
    }
}
