/*
 * Stores a non-negative number as an int mantissa of at most eight digits times ten to the power
 * unit, so large values fit in two ints at the cost of their low digits. The parget setter does
 * the normalizing, and the constructors set unit before parget so the setter can use it. The
 * arithmetic operators build their results through the two-int constructor, so each result comes
 * out normalized. Addition and subtraction align the mantissas, while multiplication and division
 * cut them so int and long math stays in range. Comparisons rely on the normalized form,
 * SetToString and the string constructor round-trip a "mantissa#unit" text, and GetUnitText
 * formats the value as hundredths with a suffix from a config table.
 */
using UnityEngine;

public class BigInt
{
    /// <summary>
    /// After any write through parget, either unit is 0 and the mantissa has at most eight digits,
    /// or unit is positive and the mantissa has exactly eight digits, so each value has one form
    /// and zero ends as 0 with unit 0.
    /// </summary>
    private int Parget;
    /// <summary>
    /// Public exponent of ten; assigning it directly skips the normalizing done by the parget
    /// setter.
    /// </summary>
    public int unit;

    public BigInt()
    {
        parget=0;
        unit=0;
    }

    public BigInt(int val,int curunit)
    {
        // unit must be set before parget, because the setter reads it to widen the mantissa: (5,
        // 3) becomes 5000 with unit 0, the same value 5 * 10^3.
        unit=curunit;
        parget=val;
    }

     public BigInt(string val)
    {
        // Reads the "mantissa#unit" text from SetToString, unit first for the same reason as
        // above: "12345#3" becomes 12345000#0. Text without "#" is a plain int with unit 0, and
        // int.Parse throws on malformed text.
        if(val.Contains("#"))
        {
            string[] strings=val.Split('#');
            unit=int.Parse(strings[1]);
            parget=int.Parse(strings[0]);
        }
        else
        {
            unit=0;
            parget=int.Parse(val);
        }
    }

    public BigInt(int val)
    {
        unit=0;
        parget=val;
    }

    public int parget
    {
        get
        {
            return Parget;
        }
        set{
            int setUnit=0;
            int curValue=value;
            // Counts characters of the decimal text, so a minus sign counts as one; 123456789
            // becomes 12345678 with setUnit 1, dropping the final 9.
            while(curValue.ToString().Length>8)
            {
                curValue=curValue/10;
                setUnit++;
            }

            // Spends the existing unit on trailing zeros until the mantissa has eight digits; a
            // zero mantissa just runs unit down to 0. It cannot run after the loop above has
            // trimmed, since the value then has eight characters.
            while(unit>0 && curValue.ToString().Length<8)
            {
                curValue=curValue*10;
                unit--;
            }
            Parget=curValue;
            unit=unit+setUnit;

            // A negative result, for example from subtraction, is stored as its absolute value and
            // reported through Debug.LogError instead of being thrown.
            if(Parget<0)
            {
                Parget=-Parget;
                Debug.LogError("紧急报警 出现负数！！！！！！！！！！！");
            }
        }
    }


    public string SetToString()
    {
        return parget+"#"+unit;
    }


    /// <summary>
    /// Equals and GetHashCode stay reference-based, unlike ==, so two instances of equal value are
    /// distinct keys in hashed collections.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Returns the object default, which for a BigInt itself is the type name and not the number;
    /// the multiply operators test its length.
    /// </summary>
    public override string ToString()
    {
        return base.ToString();
    }


    /// <summary>
    /// Shifts the smaller-unit mantissa down by 10^difference, dropping its low digits, then adds
    /// and lets the constructor renormalize; two eight-digit mantissas sum to at most 199999998,
    /// within int. E.g. 12345678#2 + 50000000#0: 50000000/100 = 500000, giving 12845678#2.
    /// </summary>
    public static BigInt operator +(BigInt bigInt1,BigInt bigInt2)
    {
        BigInt result=new BigInt();
        if(bigInt1.unit==bigInt2.unit)
        {
            result=new BigInt(bigInt1.parget+bigInt2.parget,bigInt1.unit);
            return result;
        }
        else if(bigInt1.unit>bigInt2.unit)
        {
            // A gap over eight units would divide an eight-digit mantissa to zero anyway, so the
            // larger operand is returned as a copy.
            if(bigInt1.unit-bigInt2.unit>8)
            {
                result=new BigInt(bigInt1.parget,bigInt1.unit);
                return result;
            }
            else
            {
                int pnow=(int)Mathf.Pow(10,bigInt1.unit-bigInt2.unit);
                result=new BigInt(bigInt2.parget/pnow+bigInt1.parget,bigInt1.unit);
                return result;
            }
        }
        else
        {
            if(bigInt2.unit-bigInt1.unit>8)
            {
                result=new BigInt(bigInt2.parget,bigInt2.unit);
                return result;
            }
            else
            {
                int pnow=(int)Mathf.Pow(10,bigInt2.unit-bigInt1.unit);
                result=new BigInt(bigInt1.parget/pnow+bigInt2.parget,bigInt2.unit);
                return result;
            }
        }
    }

    /// <summary>
    /// Wrapping the int at unit 0 normalizes it first, so a value over eight digits is already cut
    /// to eight with unit 1.
    /// </summary>
    public static BigInt operator +(BigInt bigInt1,int int2)
    {
        BigInt result=new BigInt();
        BigInt bigInt2=new BigInt(int2,0);
        if(bigInt1.unit==bigInt2.unit)
        {
            result=new BigInt(bigInt1.parget+bigInt2.parget,bigInt1.unit);
            return result;
        }
        else if(bigInt1.unit>bigInt2.unit)
        {
            if(bigInt1.unit-bigInt2.unit>8)
            {
                result=new BigInt(bigInt1.parget,bigInt1.unit);
                return result;
            }
            else
            {
                int pnow=(int)Mathf.Pow(10,bigInt1.unit-bigInt2.unit);
                result=new BigInt(bigInt2.parget/pnow+bigInt1.parget,bigInt1.unit);
                return result;
            }
        }
        else
        {
            if(bigInt2.unit-bigInt1.unit>8)
            {
                result=new BigInt(bigInt2.parget,bigInt2.unit);
                return result;
            }
            else
            {
                int pnow=(int)Mathf.Pow(10,bigInt2.unit-bigInt1.unit);
                result=new BigInt(bigInt1.parget/pnow+bigInt2.parget,bigInt2.unit);
                return result;
            }
        }
    }
    /// <summary>
    /// Mirror of BigInt + int; the alignment is symmetric, so operand order does not change the
    /// result.
    /// </summary>
    public static BigInt operator +(int int1,BigInt bigInt2)
    {
        BigInt result=new BigInt();
        BigInt bigInt1=new BigInt(int1,0);

        if(bigInt1.unit==bigInt2.unit)
        {
            result=new BigInt(bigInt1.parget+bigInt2.parget,bigInt1.unit);
            return result;
        }
        else if(bigInt1.unit>bigInt2.unit)
        {
            if(bigInt1.unit-bigInt2.unit>8)
            {
                result=new BigInt(bigInt1.parget,bigInt1.unit);
                return result;
            }
            else
            {
                int pnow=(int)Mathf.Pow(10,bigInt1.unit-bigInt2.unit);
                result=new BigInt(bigInt2.parget/pnow+bigInt1.parget,bigInt1.unit);
                return result;
            }
        }
        else
        {
            if(bigInt2.unit-bigInt1.unit>8)
            {
                result=new BigInt(bigInt2.parget,bigInt2.unit);
                return result;
            }
            else
            {
                int pnow=(int)Mathf.Pow(10,bigInt2.unit-bigInt1.unit);
                result=new BigInt(bigInt1.parget/pnow+bigInt2.parget,bigInt2.unit);
                return result;
            }
        }
    }

    /// <summary>
    /// Handles a first operand whose unit is equal or larger by shifting the second down:
    /// 12345678#2 - 345#0 gives 12345678 - 3 = 12345675#2. A difference that goes negative is
    /// flipped positive by the parget setter.
    /// </summary>
    public static BigInt operator -(BigInt bigInt1,BigInt bigInt2)
    {
        BigInt result=new BigInt();
        if(bigInt1.unit==bigInt2.unit)
        {
            result=new BigInt(bigInt1.parget-bigInt2.parget,bigInt1.unit);
            return result;
        }
        else if(bigInt1.unit-bigInt2.unit>8)
        {
            result=new BigInt(bigInt1.parget,bigInt1.unit);
            return result;
        }
        else if(bigInt1.unit-bigInt2.unit>0)
        {
            int pnow=(int)Mathf.Pow(10,bigInt1.unit-bigInt2.unit);
            result=new BigInt(bigInt1.parget-bigInt2.parget/pnow,bigInt1.unit);
            return result;
        }
        // Reached when the second operand has the larger unit, returning the zero built at the
        // start.
        return result;
    }

    /// <summary>
    /// Cuts each mantissa to its top four digits, moving the cut count into unit, so the int
    /// product is at most 9999 * 9999 = 99980001. E.g. 12345678#0 squared: 1234 * 1234 = 1522756
    /// with unit 8, widened to 15227560#7, about 1.5228e14 against a true 1.5242e14.
    /// </summary>
    public static BigInt operator *(BigInt bigInt1,BigInt bigInt2)
    {
        BigInt result=new BigInt();
        // Works on copies, so the operands keep their values.
        bigInt1=new BigInt(bigInt1.parget,bigInt1.unit);
        bigInt2=new BigInt(bigInt2.parget,bigInt2.unit);
        // For a BigInt this text is the six-character type name, so the test passes and the loop's
        // own digit count decides.
        if(bigInt1.ToString().Length>4)
        {
            int cutDigits=0;
            while(bigInt1.Parget.ToString().Length>4)
            {
                cutDigits++;
                // Writes the backing field directly, since going through parget would widen the
                // mantissa back to eight digits whenever unit is positive.
                bigInt1.Parget=bigInt1.Parget/10;
            }
            bigInt1.unit=bigInt1.unit+cutDigits;
        }
        if(bigInt2.ToString().Length>4)
        {
            int cutDigits=0;
            while(bigInt2.Parget.ToString().Length>4)
            {
                cutDigits++;
                bigInt2.Parget=bigInt2.Parget/10;
            }
            bigInt2.unit=bigInt2.unit+cutDigits;
        }
        int tempPanget=bigInt1.Parget*bigInt2.Parget;
        int tempUnit=bigInt1.unit+bigInt2.unit;
        // Spends unit on trailing zeros to restore eight digits as the setter does; the trimming
        // loop below never runs for products of four-digit mantissas, which have at most eight
        // digits.
        while(tempPanget.ToString().Length<8 && tempUnit>0)
        {
            tempPanget=tempPanget*10;
            tempUnit--;
        }

        while(tempPanget.ToString().Length>8)
        {
            tempPanget=tempPanget/10;
            tempUnit++;
        }
        result=new BigInt(tempPanget,tempUnit);
        return result;
    }

    /// <summary>
    /// Same steps as BigInt * BigInt with the int wrapped at unit 0; copying the BigInt keeps the
    /// direct field writes off the caller's operand.
    /// </summary>
    public static BigInt operator *(int int1,BigInt bigInt2)
    {
        BigInt result=new BigInt();
        BigInt bigInt1=new BigInt(int1,0);
        bigInt2=new BigInt(bigInt2.parget,bigInt2.unit);
        if(bigInt1.ToString().Length>4)
        {
            int cutDigits=0;
            while(bigInt1.Parget.ToString().Length>4)
            {
                cutDigits++;
                bigInt1.Parget=bigInt1.Parget/10;
            }
            bigInt1.unit=bigInt1.unit+cutDigits;
        }
        if(bigInt2.ToString().Length>4)
        {
            int cutDigits=0;
            while(bigInt2.Parget.ToString().Length>4)
            {
                cutDigits++;
                bigInt2.Parget=bigInt2.Parget/10;
            }
            bigInt2.unit=bigInt2.unit+cutDigits;
        }
        int tempPanget=bigInt1.Parget*bigInt2.Parget;
        int tempUnit=bigInt1.unit+bigInt2.unit;
        while(tempPanget.ToString().Length<8 && tempUnit>0)
        {
            tempPanget=tempPanget*10;
            tempUnit--;
        }

        while(tempPanget.ToString().Length>8)
        {
            tempPanget=tempPanget/10;
            tempUnit++;
        }
        result=new BigInt(tempPanget,tempUnit);
        return result;
    }

    public static BigInt operator *(BigInt bigInt1,int int2)
    {
        BigInt result=new BigInt();
        BigInt bigInt2=new BigInt(int2,0);
        bigInt1=new BigInt(bigInt1.parget,bigInt1.unit);
        if(bigInt1.ToString().Length>4)
        {
            int cutDigits=0;
            while(bigInt1.Parget.ToString().Length>4)
            {
                cutDigits++;
                bigInt1.Parget=bigInt1.Parget/10;
            }
            bigInt1.unit=bigInt1.unit+cutDigits;
        }
        if(bigInt2.ToString().Length>4)
        {
            int cutDigits=0;
            while(bigInt2.Parget.ToString().Length>4)
            {
                cutDigits++;
                bigInt2.Parget=bigInt2.Parget/10;
            }
            bigInt2.unit=bigInt2.unit+cutDigits;
        }
        int tempPanget=bigInt1.Parget*bigInt2.Parget;
        int tempUnit=bigInt1.unit+bigInt2.unit;
        while(tempPanget.ToString().Length<8 && tempUnit>0)
        {
            tempPanget=tempPanget*10;
            tempUnit--;
        }

        while(tempPanget.ToString().Length>8)
        {
            tempPanget=tempPanget/10;
            tempUnit++;
        }
        result=new BigInt(tempPanget,tempUnit);
        return result;
    }

    /// <summary>
    /// Shifts the dividend's mantissa by the unit difference, then divides with integer division.
    /// A zero on either side, or a smaller unit on the dividend, yields 0.
    /// </summary>
    public static BigInt operator /(BigInt bigInt1,BigInt bigInt2)
    {
        BigInt result=new BigInt(0,0);
        // Checking both zeros here keeps Divide from dividing by a zero mantissa.
        if(bigInt2.parget==0 || bigInt1.parget==0)
        {
            return result;
        }
        else if(bigInt1.unit==bigInt2.unit)
        {
            // Equal units divide mantissas with no scaling, so the fraction is lost: 3#0 / 4#0
            // gives 0.
            result=Divide(bigInt1.parget,bigInt2.parget,0);
            return result;
        }
        else if(bigInt1.unit>bigInt2.unit)
        {
            result=Divide(bigInt1.parget,bigInt2.parget,bigInt1.unit-bigInt2.unit);
            return result;
        }
        return result;
    }

    /// <summary>
    /// The quotient of parget1 * 10^shift by parget2: the shift is moved into the dividend, as far as
    /// a long holds it, before the division, and the quotient is cut back to eight digits.
    /// </summary>
    private static BigInt Divide(int parget1,int parget2,int shift)
    {
        long dividend=parget1;
        // Shifting the dividend up before dividing keeps quotient digits; the loop stops once the
        // dividend reaches 10^11, so it stays under 10^12 and any leftover shift becomes the
        // result's unit.
        while(shift>0 && dividend<100000000000L)
        {
            dividend=dividend*10;
            shift--;
        }
        long quotient=dividend/parget2;
        // E.g. Divide(50000000, 25, 3): the dividend reaches 5e10 with shift 0, the quotient
        // 2000000000 trims to 20000000 with shift 2, value 2e9.
        while(quotient>99999999)
        {
            quotient=quotient/10;
            shift++;
        }
        return new BigInt((int)quotient,shift);
    }

    public static BigInt operator /(BigInt bigInt1,int int2)
    {
        BigInt result=new BigInt(0,0);

        if(bigInt1.parget==0 || int2==0)
        {
            return result;
        }
        // Wrapping normalizes the divisor: a negative one is flipped with a logged error, and one
        // over eight digits gets unit 1, so a unit-0 dividend then falls through to 0.
        BigInt bigInt2=new BigInt(int2,0);
        if(bigInt1.unit==bigInt2.unit)
        {
            result=Divide(bigInt1.parget,bigInt2.parget,0);
            return result;
        }
        else if(bigInt1.unit>bigInt2.unit)
        {
            result=Divide(bigInt1.parget,bigInt2.parget,bigInt1.unit-bigInt2.unit);
            return result;
        }
        return result;
    }

    /// <summary>
    /// Matching both fields equals numeric equality only because the setter gives each value one
    /// form. A null operand, as in x == null, throws NullReferenceException on the field access.
    /// </summary>
    public static bool operator ==(BigInt bigInt1,BigInt bigInt2)
    {
        if(bigInt1.parget==bigInt2.parget &&  bigInt1.unit==bigInt2.unit)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Exact negation of ==.
    /// </summary>
    public static bool operator !=(BigInt bigInt1,BigInt bigInt2)
    {   
        if(bigInt1.unit!=bigInt2.unit)
        {
            return true;
        }
        if(bigInt1.unit==bigInt2.unit && bigInt1.parget!=bigInt2.parget)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Orders by unit first: a normalized value with positive unit has an eight-digit mantissa, so
    /// it is at least 10^8 and exceeds any unit-0 value, which is at most 99999999; equal units
    /// fall back to the mantissas.
    /// </summary>
    public static bool operator >=(BigInt bigInt1,BigInt bigInt2)
    {  
        if(bigInt1.unit>bigInt2.unit)
        {
            return true;
        }
        if(bigInt1.unit<bigInt2.unit)
        {
            return false;
        }
        if(bigInt1.parget>bigInt2.parget)
        {
            return true;
        }
        if(bigInt1.parget<bigInt2.parget)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same unit-then-mantissa order as &gt;=, with the answers reversed and equal values giving
    /// true.
    /// </summary>
    public static bool operator <=(BigInt bigInt1,BigInt bigInt2)
    {
        if(bigInt1.unit>bigInt2.unit)
        {
            return false;
        }
        if(bigInt1.unit<bigInt2.unit)
        {
            return true;
        }
        if(bigInt1.parget>bigInt2.parget)
        {
            return false;
        }
        if(bigInt1.parget<bigInt2.parget)
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// Same order as &gt;=, except equal values give false.
    /// </summary>
    public static bool operator >(BigInt bigInt1,BigInt bigInt2)
    {
        if(bigInt1.unit>bigInt2.unit)
        {
            return true;
        }
        if(bigInt1.unit<bigInt2.unit)
        {
            return false;
        }
        if(bigInt1.parget>bigInt2.parget)
        {
            return true;
        }
        if(bigInt1.parget<bigInt2.parget)
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Same order as &lt;=, except equal values give false.
    /// </summary>
    public static bool operator <(BigInt bigInt1,BigInt bigInt2)
    {
        if(bigInt1.unit>bigInt2.unit)
        {
            return false;
        }
        if(bigInt1.unit<bigInt2.unit)
        {
            return true;
        }
        if(bigInt1.parget>bigInt2.parget)
        {
            return false;
        }
        if(bigInt1.parget<bigInt2.parget)
        {
            return true;
        }
        return false;
    }

    
    /// <summary>
    /// Reads the value as hundredths, choosing the format from the total digit count, mantissa
    /// length plus unit. Under three digits it pads with zeros, 5 giving 0.05 and 42 giving 0.42;
    /// three to five digits put the point before the last two, 12345 giving 123.45.
    /// </summary>
    public string GetUnitText()
    {
        string s=string.Empty;
        // Each band of three total digits maps to one suffix index, and a remainder of zero
        // belongs to the band below, so totals 6 to 8 use index 1 and 9 to 11 use index 2.
        int unitLevel=(this.parget.ToString().Length+unit-2)/3;
                if((this.parget.ToString().Length+unit-2)%3==0)
                {
                    unitLevel--;
                }

                if(this.parget.ToString().Length+unit<3)
                {
                    if(parget==0)
                    {
                        s="0";
                    }
                    else if(parget.ToString().Length+unit==1)
                    {
                        s="0.0"+parget.ToString();
                    }
                    else if(parget.ToString().Length+unit==2)
                    {
                        s="0."+parget.ToString();
                    }
                }
                else if(parget.ToString().Length+unit<6)
                {
                    s=parget.ToString().Insert(parget.ToString().Length-2,".");
                }
                else{
                    // Keeps the leading digits of the band plus two decimals: 123456 gives 1.23,
                    // 1234567 gives 12.34, and 12345678, at a zero remainder, gives 123.45, each
                    // with suffix index 1.
                    int length=(parget.ToString().Length+unit-2)%3+2;
                    if((parget.ToString().Length+unit-2)%3==0)
                    {
                        if(parget.ToString().Length>4)
                        {
                            length=length+3;
                        }
                        
                    }
                    s=parget.ToString().Substring(0,length);
                    // The suffix comes from the config entry at unitLevel, so the table needs an
                    // entry for every level a value can reach.
                    s=s.Insert(s.Length-2,".")+(ConfigManager.SuffixTextConfig[unitLevel].id);
                }

        return s;
    }
} 
