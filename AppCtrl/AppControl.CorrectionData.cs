/*
 * Builds projector colour-correction data from measured values and moves matrix data to and from
 * the device. makeP1Data inverts a spline of measured gamma steps into a 4096-entry per-colour
 * LUT. makeM2Data derives a 3x3 fixed-point matrix from XYZ measurements of the three primaries,
 * and makeM0Data derives per-channel gains from that matrix and dataM1. makeColorProfile fills the
 * l2pro grid and l2ip interpolation tables from chromaticities and a gamma. The write and read
 * methods switch the link to compatible mode, send each matrix element with retries and
 * reconnects, report the outcome through process_type, and switch back with setToCEDIA only when
 * every element went through.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using System.Threading;
using FileIO_Library;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        //==========================================================
        // P1データ(ガンマLUT)作成
        //==========================================================
        public void makeP1Data(int color)
        {
            // Builds the P1 gamma table for one colour (0 red, 1 green, 2 blue) and writes it into
            // p1Red, p1Green or p1Blue. It copies the measured steps, optionally subtracts the
            // dark level, expands them to 65536 samples with splineCalc, and normalises them to a
            // 0..1 curve. For each of the 4096 target levels it then finds the first sample that
            // reaches the target. The result is an inverse lookup from target output to input
            // position.
            int index, level, stepCount;
            double[] measured;
            double[] spline = new double[65536];
            double[] normalized = new double[65536];

            // gammaCalibType 0..3 picks how many measured steps there are. Any other value falls
            // back to GSTEP_ORIGIN, the same as type 0.
            switch (gammaCalibType)
            {
                case 0:
                    stepCount = GSTEP_ORIGIN;
                    break;
                case 1:
                    stepCount = 9;
                    break;
                case 2:
                    stepCount = GSTEP_33;
                    break;
                case 3:
                    stepCount = GstepCommand;
                    break;
                default:
                    stepCount = GSTEP_ORIGIN;
                    break;
            }

            // Array.CopyTo throws unless measured is at least as long as the source array, so
            // stepCount must be no smaller than the chosen measureVal_ array.
            measured = new double[stepCount];
            // Any colour other than 0..2 leaves measured null. The method then returns before
            // building a table, and the p1 arrays are left untouched.
            switch (color)
            {
                case 0:
                    measureVal_GR.CopyTo(measured, 0);
                    break;
                case 1:
                    measureVal_GG.CopyTo(measured, 0);
                    break;
                case 2:
                    measureVal_GB.CopyTo(measured, 0);
                    break;
                default:
                    measured = null;
                    break;
            }

            // initTargetLUT runs before the null check, so targetLUT is refreshed even when no
            // table is built. The search below reads targetLUT[0..4095].
            initTargetLUT();

            // The dark step is subtracted from every later step and then zeroed itself. For
            // example {0.5, 10, 100} becomes {0, 9.5, 99.5}. Index 0 has to be cleared last,
            // because every other step reads it first.
            if (offsetDarkLevel && measured != null)
            {
                for (index = 1; index < stepCount; index++)
                {
                    measured[index] = measured[index] - measured[0];
                }
                measured[0] = 0d;
            }

            if (measured == null)
            {
                return;
            }

            // splineCalc turns the stepCount measured points into a 65536-sample curve in spline.
            // The loops below assume exactly that length.
            splineCalc(ref measured, ref spline);

            // maxValue starts at 0, so a curve that never rises above zero keeps it at 0. The
            // branch below then makes the normalised curve all zeros.
            double maxValue = 0d;
            for (index = 0; index < 65536; index++)
            {
                if (spline[index] >= maxValue)
                {
                    maxValue = spline[index];
                }
            }

            // Dividing by the peak gives 0..1. For example, with a peak of 200 a sample of 100
            // becomes 0.5.
            for (index = 0; index < 65536; index++)
            {
                if (maxValue > 0d)
                {
                    normalized[index] = spline[index] / maxValue;
                }
                else
                {
                    normalized[index] = 0d;
                }
            }

            // For each level this is an inverse lookup. If the target is 0.25 and the normalised
            // curve first reaches 0.25 at sample 16384, that level stores 16384. A target of 0
            // stores 0, and a target the curve never reaches stops at 65535.
            for (level = 0; level < 4096; level++)
            {
                double target = targetLUT[level];
                uint position = 0u;
                // The scan restarts at 0 for every level, so the cost grows with the position
                // found. The break at 65535 keeps the index inside the 65536-sample array even
                // when the target is never reached.
                while (normalized[position] < target)
                {
                    position++;
                    if (position >= 65535u)
                    {
                        break;
                    }
                }
                if (position > 65535u)
                {
                    position = 65535u;
                }

                switch (color)
                {
                    case 0:
                        p1Red[level] = (ushort)position;
                        break;
                    case 1:
                        p1Green[level] = (ushort)position;
                        break;
                    case 2:
                        p1Blue[level] = (ushort)position;
                        break;
                }
            }
        }

        //==========================================================
        // M2データ(カラーマトリクス)作成
        //==========================================================
        public void makeM2Data()
        {
            // Builds the 3x3 M2 matrix in dataM2 as signed fixed point with 4096 as 1.0. It reads
            // measured X, Y and Z rows for three patches from indices 1..3 of measureVal_CX/CY/CZ
            // and scales them by the summed Y. It inverts that matrix and multiplies the inverse
            // by coeff_calc. When the Y sum is zero it writes the identity instead.
            int row, col;
            double[,] measured = new double[3, 3];
            double[] normalized = new double[9];
            double[] inverse = new double[9];
            double[] result = new double[9];

            // Rows of measured are X, Y and Z, and columns are measurement indices 1, 2 and 3.
            // Index 0 of each measureVal_C array is not used here.
            for (row = 0; row < 3; row++)
            {
                switch (row)
                {
                    case 0:
                        measured[row, 0] = measureVal_CX[1];
                        measured[row, 1] = measureVal_CX[2];
                        measured[row, 2] = measureVal_CX[3];
                        break;
                    case 1:
                        measured[row, 0] = measureVal_CY[1];
                        measured[row, 1] = measureVal_CY[2];
                        measured[row, 2] = measureVal_CY[3];
                        break;
                    case 2:
                        measured[row, 0] = measureVal_CZ[1];
                        measured[row, 1] = measureVal_CZ[2];
                        measured[row, 2] = measureVal_CZ[3];
                        break;
                }
            }

            // The Y row sum is the divisor. Zero skips the calculation and falls through to the
            // identity below.
            double luminance = measured[1, 0] + measured[1, 1] + measured[1, 2];
            if (luminance != 0d)
            {
                for (row = 0; row < 3; row++)
                {
                    for (col = 0; col < 3; col++)
                    {
                        // The flat arrays are row-major: element (row, col) sits at 3*row+col.
                        // matrixInverse and matrixMulti take that layout.
                        normalized[3 * row + col] = measured[row, col] / luminance;
                    }
                }

                matrixInverse(ref normalized, ref inverse);
                // The product inverse × coeff_calc goes into result, in the same row-major order.
                matrixMulti(ref inverse, ref coeff_calc, ref result);

                for (row = 0; row < 3; row++)
                {
                    for (col = 0; col < 3; col++)
                    {
                        // Values are stored as 16-bit two's complement with 4096 as 1.0. For
                        // example 0.5 becomes 2048, and -0.25 becomes 65536 - 1024 = 64512.
                        // makeM0Data reads them back by casting to short and dividing by 4096.
                        if (result[3 * row + col] >= 0d)
                        {
                            dataM2[3 * row + col] = (ushort)(result[3 * row + col] * 4096d);
                        }
                        else
                        {
                            dataM2[3 * row + col] = (ushort)(65536d + result[3 * row + col] * 4096d);
                        }
                    }
                }
                return;
            }

            // 単位行列
            for (row = 0; row < 3; row++)
            {
                // This is the fallback when the Y sum is zero: 4096 (1.0) on the diagonal and 0
                // elsewhere.
                for (col = 0; col < 3; col++)
                {
                    if (row == col)
                    {
                        dataM2[3 * row + col] = 4096;
                    }
                    else
                    {
                        dataM2[3 * row + col] = 0;
                    }
                }
            }
        }

        //==========================================================
        // M2データをバンク番号順に結果へ保存
        //==========================================================
        public void saveM2DataResult(int num)
        {
            // Inserts the current dataM2 and bankNo_M2 into the result arrays, keeping them in
            // ascending bank order. num is the number of entries already stored. Example: banks
            // [1,3,5] with num 3 and bankNo_M2 4 moves 5 to slot 3 and inserts 4 at slot 2, giving
            // [1,3,4,5]. The arrays need room for num+1 entries, and 9*(num+1) values in
            // dataM2_result.
            int insertPos = num;
            for (int i = num; i > 0; i--)
            {
                // The loop has no break. On a list already sorted ascending, no entry below the
                // insert point is greater, so insertPos ends at the lowest shifted slot. Each
                // shifted entry moves its nine matrix values along with its bank number.
                if (bankNo_M2_result[i - 1] > bankNo_M2)
                {
                    bankNo_M2_result[i] = bankNo_M2_result[i - 1];
                    for (int j = 0; j < 9; j++)
                    {
                        dataM2_result[j + 9 * i] = dataM2_result[j + 9 * (i - 1)];
                    }
                    insertPos = i - 1;
                }
            }

            bankNo_M2_result[insertPos] = bankNo_M2;
            for (int j = 0; j < 9; j++)
            {
                dataM2_result[j + 9 * insertPos] = dataM2[j];
            }
        }

        public void loadM2DataFromResult(int num)
        {
            // Copies entry num (nine values starting at 9*num) and its bank number back into
            // dataM2 and bankNo_M2. This is the reverse of the insert above.
            for (int i = 0; i < 9; i++)
            {
                dataM2[i] = dataM2_result[num * 9 + i];
            }
            bankNo_M2 = bankNo_M2_result[num];
        }

        //==========================================================
        // M0データ(ゲイン)作成
        //==========================================================
        public void makeM0Data()
        {
            // Computes the three M0 gains in dataM0, with 32768 as unity. It decodes dataM1 (8192
            // = 1.0) and dataM2 (4096 = 1.0) as signed fixed point and multiplies them. The
            // largest row sum of the product is used so that a full-white input cannot exceed 1.0
            // on any channel.
            int row, col;
            double rowSum, maxSum;
            double[] matrixM1 = new double[9];
            double[] matrixM2 = new double[9];
            double[] product = new double[9];

            for (row = 0; row < 3; row++)
            {
                for (col = 0; col < 3; col++)
                {
                    // The cast to short restores the sign before scaling. For example 0xF000
                    // becomes -4096, which is -0.5 for M1 and -1.0 for M2.
                    matrixM1[3 * row + col] = (short)dataM1[3 * row + col] / 8192d;
                    matrixM2[3 * row + col] = (short)dataM2[3 * row + col] / 4096d;
                }
            }

            // matrixMulti receives M2 first and M1 second, and writes the row-major product into
            // product.
            matrixMulti(ref matrixM2, ref matrixM1, ref product);

            // Each row sum is the channel output for an all-ones input. maxSum starts at 0, so
            // negative sums never become the maximum.
            maxSum = 0d;
            for (row = 0; row < 3; row++)
            {
                rowSum = product[3 * row] + product[3 * row + 1] + product[3 * row + 2];
                if (rowSum >= maxSum)
                {
                    maxSum = rowSum;
                }
            }

            // Only sums above 1 reduce the gain, and all three channels get the same value. For
            // example a maxSum of 1.25 gives 32768 / 1.25 = 26214.
            if (maxSum > 1d)
            {
                for (row = 0; row < 3; row++)
                {
                    dataM0[row] = (ushort)(1d / maxSum * 32768d);
                }
                return;
            }

            // If no row exceeds 1.0, all channels stay at unity gain, 32768.
            for (row = 0; row < 3; row++)
            {
                dataM0[row] = 32768;
            }
        }

        //==========================================================
        // カラープロファイル作成
        //==========================================================
        public bool makeColorProfile(double[,] color_space, double[,] white_point, double gamma)
        {
            // Takes xy chromaticities of the red, green and blue primaries (rows 0..2 of
            // color_space) and of the white point (row 0 of white_point). It builds the usual
            // RGB-to-XYZ matrix and then generates the L2 tables for the given gamma. It returns
            // false, without touching any table, when any y is zero.
            double redX, redY, greenX, greenY, blueX, blueY, whiteX, whiteY, scaleR, scaleG, scaleB;
            double[] matrix = new double[9];
            double[] inverse = new double[9];

            redX = color_space[0, 0];
            redY = color_space[0, 1];
            greenX = color_space[1, 0];
            greenY = color_space[1, 1];
            blueX = color_space[2, 0];
            blueY = color_space[2, 1];
            whiteX = white_point[0, 0];
            whiteY = white_point[0, 1];

            // Every formula below divides by a y coordinate, so all four must be non-zero.
            if (redY != 0d && greenY != 0d && blueY != 0d && whiteY != 0d)
            {
                // Each column is one primary's XYZ with Y set to 1: (x/y, 1, (1-x-y)/y). Row 0
                // holds X, row 1 holds Y (always 1 here) and row 2 holds Z.
                matrix[0] = redX / redY;
                matrix[1] = greenX / greenY;
                matrix[2] = blueX / blueY;
                matrix[3] = redY / redY;
                matrix[4] = greenY / greenY;
                matrix[5] = blueY / blueY;
                matrix[6] = (1d - redX - redY) / redY;
                matrix[7] = (1d - greenX - greenY) / greenY;
                matrix[8] = (1d - blueX - blueY) / blueY;

                matrixInverse(ref matrix, ref inverse);

                try
                {
                    // Each scale is a row of the inverse times the white point's XYZ (with Y = 1).
                    // This gives the amounts of R, G and B that together reproduce the white
                    // point.
                    scaleR = inverse[0] * (whiteX / whiteY) + inverse[1] * (whiteY / whiteY) + inverse[2] * ((1d - whiteX - whiteY) / whiteY);
                    scaleG = inverse[3] * (whiteX / whiteY) + inverse[4] * (whiteY / whiteY) + inverse[5] * ((1d - whiteX - whiteY) / whiteY);
                    scaleB = inverse[6] * (whiteX / whiteY) + inverse[7] * (whiteY / whiteY) + inverse[8] * ((1d - whiteX - whiteY) / whiteY);
                }
                catch
                {
                    return false;
                }

                // Scaling column by column (R by scaleR, G by scaleG, B by scaleB) makes the
                // matrix map RGB (1,1,1) to the white point's XYZ.
                matrix[0] *= scaleR;
                matrix[1] *= scaleG;
                matrix[2] *= scaleB;
                matrix[3] *= scaleR;
                matrix[4] *= scaleG;
                matrix[5] *= scaleB;
                matrix[6] *= scaleR;
                matrix[7] *= scaleG;
                matrix[8] *= scaleB;
            }
            else
            {
                return false;
            }

            // The profile grid needs the finished matrix. The interpolation tables depend only on
            // gamma.
            calcL2ProfileWithMatrix(ref matrix, gamma);
            calcL2IpWithGamma(gamma);
            return true;
        }

        private void calcL2ProfileWithMatrix(ref double[] A, double gamma)
        {
            // Fills l2proRed/Green/Blue with 16-bit X, Y and Z values for each node of an RGB
            // grid. Node values are (i/16)^gamma, and the index layout below covers coordinates
            // 0..16. A matrix that does not have exactly nine elements is ignored and nothing is
            // written.
            int r, g, b, index;
            double sumX, sumY, sumZ, valX, valY, valZ, scale;

            if (A.GetLength(0) != 9)
            {
                return;
            }
            double[] matrix = A;

            // The row sums are the XYZ of full white (1,1,1).
            sumX = matrix[0] + matrix[1] + matrix[2];
            sumY = matrix[3] + matrix[4] + matrix[5];
            sumZ = matrix[6] + matrix[7] + matrix[8];

            // The component that is largest relative to its reference (Xnorm, 1 for Y, or Znorm)
            // sets the scale. That component lands exactly on its reference, and the others stay
            // at or below theirs, so full white reaches 65535 on that channel.
            if (sumX / Xnorm >= sumY / 1d && sumX / Xnorm >= sumZ / Znorm)
            {
                scale = Xnorm / sumX;
            }
            else if (sumY / 1d > sumX / Xnorm && sumY / 1d > sumZ / Znorm)
            {
                scale = 1d / sumY;
            }
            else
            {
                scale = Znorm / sumZ;
            }

            for (r = 0; r < GstepCommand; r++)
            {
                for (g = 0; g < GstepCommand; g++)
                {
                    for (b = 0; b < GstepCommand; b++)
                    {
                        // The grid coordinate is divided by 16, so coordinate 16 is full level 1.0
                        // and coordinate 8 is 0.5^gamma.
                        double powR = Math.Pow(r / 16d, gamma);
                        double powG = Math.Pow(g / 16d, gamma);
                        double powB = Math.Pow(b / 16d, gamma);

                        valX = matrix[0] * powR + matrix[1] * powG + matrix[2] * powB;
                        valY = matrix[3] * powR + matrix[4] * powG + matrix[5] * powB;
                        valZ = matrix[6] * powR + matrix[7] * powG + matrix[8] * powB;

                        // Each component is divided by its reference and scaled so the reference
                        // maps to 65535. It is then clamped to 0..65535 before the ushort cast.
                        valX = valX * scale / Xnorm * 65535d;
                        valY = valY * scale / 1d * 65535d;
                        valZ = valZ * scale / Znorm * 65535d;

                        if (valX < 0d) valX = 0d;
                        if (valY < 0d) valY = 0d;
                        if (valZ < 0d) valZ = 0d;
                        if (valX > 65535d) valX = 65535d;
                        if (valY > 65535d) valY = 65535d;
                        if (valZ > 65535d) valZ = 65535d;

                        // The 17x17x17 = 4913 entries are packed like this. Coordinates below 16
                        // fill 0..4095 at 256r+16g+b. The three faces where one coordinate is 16
                        // follow at 4096, 4352 and 4608. The three edges where two coordinates are
                        // 16 follow at 4864, 4880 and 4896. The corner (16,16,16) is 4912.
                        index = 0;
                        if (r < 16 && g < 16 && b < 16)
                        {
                            index = 256 * r + 16 * g + b;
                        }
                        // Example: r=16, g=2, b=5 gives 4096 + 32 + 5 = 4133.
                        if (r == 16 && g < 16 && b < 16)
                        {
                            index = 4096 + 16 * g + b;
                        }
                        if (r < 16 && g == 16 && b < 16)
                        {
                            index = 4352 + 16 * r + b;
                        }
                        if (r < 16 && g < 16 && b == 16)
                        {
                            index = 4608 + 16 * r + g;
                        }
                        if (r == 16 && g == 16 && b < 16)
                        {
                            index = 4864 + b;
                        }
                        if (r == 16 && g < 16 && b == 16)
                        {
                            index = 4880 + g;
                        }
                        if (r < 16 && g == 16 && b == 16)
                        {
                            index = 4896 + r;
                        }
                        if (r == 16 && g == 16 && b == 16)
                        {
                            index = 4912;
                        }

                        l2proRed[index] = (ushort)valX;
                        l2proGreen[index] = (ushort)valY;
                        l2proBlue[index] = (ushort)valZ;
                    }
                }
            }
        }

        private void calcL2IpWithGamma(double gamma)
        {
            // Fills l2ipRed/Green/Blue with 4096 identical entries, with 32768 as 1.0. Input level
            // 256*block+step is placed by the fraction of the way its gamma-encoded value lies
            // between grid nodes block/16 and (block+1)/16. Levels 0..15 are then replaced by a
            // straight ramp.
            int block, step, low;
            double lower, upper, ratio;
            double firstRatio = 0d;

            for (block = 0; block < 16; block++)
            {
                for (step = 0; step < 256; step++)
                {
                    lower = Math.Pow(block / 16d, gamma);
                    upper = Math.Pow((block + 1) / 16d, gamma);
                    // Example with gamma 1, block 0 and step 16: (16/4095 - 0) / (1/16 - 0) ≈
                    // 0.0625, which is stored as 2048.
                    ratio = (Math.Pow((256 * block + step) / 4095d, gamma) - lower) / (upper - lower);
                    // The ratio at level 16 is kept as the end point of the low ramp below.
                    if (block == 0 && step == 16)
                    {
                        firstRatio = ratio;
                    }
                    l2ipRed[256 * block + step] = (ushort)(ratio * 32768d);
                    l2ipGreen[256 * block + step] = (ushort)(ratio * 32768d);
                    l2ipBlue[256 * block + step] = (ushort)(ratio * 32768d);
                }
            }

            // Levels 0..15 become a linear ramp from 0 toward firstRatio. For example, with a
            // firstRatio of 0.0625, level 8 gets 0.03125, stored as 1024. This runs after the main
            // loop so that it overwrites those entries.
            for (low = 0; low < 16; low++)
            {
                double value = firstRatio / 16d * low;
                l2ipRed[low] = (ushort)(value * 32768d);
                l2ipGreen[low] = (ushort)(value * 32768d);
                l2ipBlue[low] = (ushort)(value * 32768d);
            }
        }

        //==========================================================
        // ログ用パターン表示(戻り値は待ち時間)
        //==========================================================
        public double logCalib(int step)
        {
            // Shows the test pattern for one log step and returns how long to wait before
            // measuring. Steps 0..5 are the primaries and secondaries at 4095. Steps 6..14 are
            // greys from 0 to 4095 in steps of 512, with the last clamped to 4095.
            double waitTime;

            switch (step)
            {
                case 0:
                    setSaxPatternLevel(4095, 0, 0);
                    waitTime = 2d;
                    break;
                case 1:
                    setSaxPatternLevel(0, 4095, 0);
                    waitTime = 2d;
                    break;
                case 2:
                    setSaxPatternLevel(0, 0, 4095);
                    waitTime = 2d;
                    break;
                case 3:
                    setSaxPatternLevel(0, 4095, 4095);
                    waitTime = 2d;
                    break;
                case 4:
                    setSaxPatternLevel(4095, 0, 4095);
                    waitTime = 2d;
                    break;
                case 5:
                    setSaxPatternLevel(4095, 4095, 0);
                    waitTime = 2d;
                    break;
                case 6:
                    // The darkest greys (black and 512) get a wait of 4, 1024 and 1536 get 3, and
                    // brighter levels get 2.
                    setSaxPatternLevel(0, 0, 0);
                    waitTime = 4d;
                    break;
                case 7:
                    setSaxPatternLevel(512, 512, 512);
                    waitTime = 4d;
                    break;
                case 8:
                    setSaxPatternLevel(1024, 1024, 1024);
                    waitTime = 3d;
                    break;
                case 9:
                    setSaxPatternLevel(1536, 1536, 1536);
                    waitTime = 3d;
                    break;
                case 10:
                    setSaxPatternLevel(2048, 2048, 2048);
                    waitTime = 2d;
                    break;
                case 11:
                    setSaxPatternLevel(2560, 2560, 2560);
                    waitTime = 2d;
                    break;
                case 12:
                    setSaxPatternLevel(3072, 3072, 3072);
                    waitTime = 2d;
                    break;
                case 13:
                    setSaxPatternLevel(3584, 3584, 3584);
                    waitTime = 2d;
                    break;
                case 14:
                    setSaxPatternLevel(4095, 4095, 4095);
                    waitTime = 2d;
                    break;
                default:
                    // An unknown step sets no pattern and returns 4, without checking
                    // process_type.
                    return 4d;
            }

            // The pattern is still requested first. When the process is not in the DO state, the
            // caller gets no wait at all.
            if (process_type != ProcessType.DO)
            {
                return 0d;
            }
            return waitTime;
        }

        //==========================================================
        // マトリクス書き込み
        //==========================================================
        public void writeMatrixToSAX(int type, bool backup)
        {
            // The projector types listed here use the _ZEUS variant, which has different register
            // addresses. All other types use the addresses below.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                writeMatrixToSAX_ZEUS(type, backup);
                return;
            }

            // The device is put in compatible mode first. If that leaves process_type anything
            // other than DO, nothing is sent and setToCEDIA is not called.
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }
            Program.mainCtrl.sendN_Comp();

            int count;
            // Type 0 (M0) has three values, and every other type has nine.
            switch (type)
            {
                case 0:
                    count = 3;
                    break;
                default:
                    count = 9;
                    break;
            }

            for (int index = 0; index < count; index++)
            {
                ushort address, value;
                // Type 0 sends dataM0 to 36..38 and type 1 sends dataM1 to 39..47. Type 2 sends
                // dataM2 or, with backup set, dataM2_backup to 48..56. Any other type sends dataM2
                // to the same addresses.
                switch (type)
                {
                    case 0:
                        value = dataM0[index];
                        address = (ushort)(36 + index);
                        break;
                    case 1:
                        value = dataM1[index];
                        address = (ushort)(39 + index);
                        break;
                    case 2:
                        value = backup ? dataM2_backup[index] : dataM2[index];
                        address = (ushort)(48 + index);
                        break;
                    default:
                        value = dataM2[index];
                        address = (ushort)(48 + index);
                        break;
                }

                // rcv_status is reset once per element, not once per trial, so a later trial can
                // still see the status left by the previous one.
                rcv_status = -1;
                // Each element is retried up to TRIALNUM times. Setting trial to TRIALNUM on
                // success ends the loop and moves on to the next element.
                for (int trial = 0; trial < TRIALNUM; trial++)
                {
                    // The timer is started before the command is sent, and it is stopped after the
                    // wait only if it is still running.
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);
                    if (setC01(address, value))
                    {
                        // This polls in 10 ms steps while rcv_flag is set. The loop has no limit
                        // of its own; it ends only when rcv_flag is cleared elsewhere.
                        do
                        {
                            Thread.Sleep(10);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        // For a write, status 1 with a default returnCode counts as success, and a
                        // non-default returnCode counts as a device error. Status 0 maps to NULL,
                        // which reaches the final branch and closes the process.
                        switch (rcv_status)
                        {
                            case 0:
                                error_code = ErrorCode.NULL;
                                break;
                            case 1:
                                if (returnCode == default(Network_Library.CmdProc.ErrorParam))
                                {
                                    error_code = ErrorCode.SUCCESS;
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case 2:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                        // Device errors and timeouts are retried. Only the last failed trial sets
                        // TOP and returns, and that return leaves the device in compatible mode.
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // On a disconnect, up to CONNECT_TRIALNUM compatible-mode reconnects are
                        // tried. If one works, the same element is sent again on the next trial,
                        // provided trials remain. If none works, the process goes to RE_BOOT.
                        for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // With no response, the link is shut down and the code waits before
                        // reconnecting, unlike the disconnect path, which reconnects straight
                        // away.
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);
                        for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        // When the command could not be sent at all, no retry is made.
                        process_type = ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        // This is reached only by the NULL status, the one mapping not handled
                        // above.
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
            }

            // The device returns to CEDIA mode only after every element has been sent. Each early
            // return above skips this step.
            setToCEDIA();
        }

        public void writeMatrixToSAX_ZEUS(int type, bool backup)
        {
            // This has the same sequence, status handling and retry rules as writeMatrixToSAX, but
            // a register block 16 higher. Like that method, it calls setToCEDIA only when every
            // element succeeds.
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }
            Program.mainCtrl.sendN_Comp();

            int count;
            switch (type)
            {
                case 0:
                    count = 3;
                    break;
                default:
                    count = 9;
                    break;
            }

            for (int index = 0; index < count; index++)
            {
                ushort address, value;
                // Addresses: M0 at 52..54, M1 at 55..63, and M2 (or its backup) at 64..72.
                switch (type)
                {
                    case 0:
                        value = dataM0[index];
                        address = (ushort)(52 + index);
                        break;
                    case 1:
                        value = dataM1[index];
                        address = (ushort)(55 + index);
                        break;
                    case 2:
                        value = backup ? dataM2_backup[index] : dataM2[index];
                        address = (ushort)(64 + index);
                        break;
                    default:
                        value = dataM2[index];
                        address = (ushort)(64 + index);
                        break;
                }

                rcv_status = -1;
                for (int trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);
                    if (setC01(address, value))
                    {
                        do
                        {
                            Thread.Sleep(10);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        switch (rcv_status)
                        {
                            case 0:
                                error_code = ErrorCode.NULL;
                                break;
                            case 1:
                                if (returnCode == default(Network_Library.CmdProc.ErrorParam))
                                {
                                    error_code = ErrorCode.SUCCESS;
                                }
                                else
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case 2:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);
                        for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
            }

            setToCEDIA();
        }

        //==========================================================
        // マトリクス読み出し
        //==========================================================
        public void readMatrixFromSAX(int type, bool backup)
        {
            // Reads the matrix registers back into dataM0, dataM1, dataM2 or dataM2_backup,
            // choosing by type and backup the same way the write does. The listed projector types
            // are passed to a separate _ZEUS reader.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                readMatrixFromSAX_ZEUS(type, backup);
                return;
            }

            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }
            Program.mainCtrl.sendN_Comp();

            int count;
            switch (type)
            {
                case 0:
                    count = 3;
                    break;
                default:
                    count = 9;
                    break;
            }

            // Types 2 and above all read from 48..56. backup decides only where the value is
            // stored.
            for (int index = 0; index < count; index++)
            {
                ushort address;
                switch (type)
                {
                    case 0:
                        address = (ushort)(36 + index);
                        break;
                    case 1:
                        address = (ushort)(39 + index);
                        break;
                    default:
                        address = (ushort)(48 + index);
                        break;
                }

                rcv_status = -1;
                // When every trial ends in a device error or a timeout, the loop simply ends. The
                // element keeps its old value, process_type is left unchanged, and the next
                // element is read.
                for (int trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);
                    if (getC01(address))
                    {
                        do
                        {
                            Thread.Sleep(10);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        // Unlike the write, a read treats status 0 as a received reply and status
                        // 1 as a device error.
                        switch (rcv_status)
                        {
                            case 0:
                                // Only the first rcvLength bytes of rcvData are part of this
                                // reply.
                                byte[] received = new byte[rcvLength];
                                for (int k = 0; k < rcvLength; k++)
                                {
                                    received[k] = rcvData[k];
                                }
                                ushort readValue;
                                // The reply is parsed as ASCII hex, so "1000" becomes 4096. Text
                                // that does not parse as a 16-bit hex value is stored as 0 and
                                // still counts as success.
                                if (!ushort.TryParse(Encoding.ASCII.GetString(received), System.Globalization.NumberStyles.AllowHexSpecifier, null, out readValue))
                                {
                                    readValue = 0;
                                }

                                switch (type)
                                {
                                    case 0:
                                        dataM0[index] = readValue;
                                        break;
                                    case 1:
                                        dataM1[index] = readValue;
                                        break;
                                    case 2:
                                        if (backup)
                                        {
                                            dataM2_backup[index] = readValue;
                                        }
                                        else
                                        {
                                            dataM2[index] = readValue;
                                        }
                                        break;
                                    default:
                                        dataM2[index] = readValue;
                                        break;
                                }
                                error_code = ErrorCode.SUCCESS;
                                break;
                            case 1:
                                error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            case 2:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3:
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                        // 再試行
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);
                        for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
            }

            // As with the writes, CEDIA mode is restored only when the loop finishes without an
            // early return.
            setToCEDIA();
        }
    }
}
