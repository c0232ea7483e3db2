/*
 * Identifies one cell on a label sheet by 1-based column and row, and orders cells row by row,
 * then by column. The equality operators and Equals share one rule: the same exact runtime type
 * and the same column and row. Every ordering operator and both CompareTo overloads go through the
 * static Compare, which places null before any position.
 */
using System;
using System.Diagnostics.Contracts;

namespace Valrozo.LabelGen.Presentation.Printing {
    public class LabelPosition : IComparable, IComparable<LabelPosition>, IEquatable<LabelPosition> {
        #region Constructors and destructors

        public LabelPosition() : this(1, 1) {}

        /// <summary>
        /// Both coordinates must be at least 1, so column 1, row 1 is the top-left cell.
        /// </summary>
        public LabelPosition(int column, int row) {
            Contract.Requires(column >= 1);
            Contract.Requires(row >= 1);
            Column = column;
            Row = row;
        }

        #endregion

        /// <summary>
        /// Assigned only in the constructor, so the hash code stays stable while the position sits
        /// in a hashed collection.
        /// </summary>
        public int Column { get; private set; }
        public int Row { get; private set; }

        public static bool operator !=(LabelPosition left, LabelPosition right) {
            // The static object.Equals treats two nulls as equal and one null as unequal.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null)) {
                return !Equals(left, right);
            }
            return !left.Equals(right);
        }

        public static bool operator <(LabelPosition left, LabelPosition right) {
            return Compare(left, right) < 0;
        }

        public static bool operator <=(LabelPosition left, LabelPosition right) {
            return Compare(left, right) <= 0;
        }

        public static bool operator ==(LabelPosition left, LabelPosition right) {
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null)) {
                return Equals(left, right);
            }
            return left.Equals(right);
        }

        public static bool operator >(LabelPosition left, LabelPosition right) {
            return Compare(left, right) > 0;
        }

        public static bool operator >=(LabelPosition left, LabelPosition right) {
            return Compare(left, right) >= 0;
        }

        public static int Compare(LabelPosition left, LabelPosition right) {
            // Equal positions, including two nulls, give 0 before the null checks run.
            if (left == right) {
                return 0;
            }
            if (right == (LabelPosition)null) {
                return 1;
            }
            if (left == (LabelPosition)null) {
                return -1;
            }

            // Compares rows first: column 3 in row 1 against column 1 in row 2 gives -1.
            if (left.Row > right.Row) {
                return 1;
            }

            if (left.Row == right.Row && left.Column > right.Column) {
                return 1;
            }

            return -1;
        }

        public int CompareTo(LabelPosition other) {
            return Compare(this, other);
        }

        public int CompareTo(object other) {
            // Any argument that is not a LabelPosition becomes null here, so this position ranks
            // above it.
            return Compare(this, other as LabelPosition);
        }

        public bool Equals(LabelPosition other) {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null)) return false;
            if (!ReferenceEquals(GetType(), other.GetType())) return false;
            return Equals(Column, other.Column)
                && Equals(Row, other.Row);
        }

        public override bool Equals(object other) {
            return Equals(other as LabelPosition);
        }

        public override int GetHashCode() {
            // Overflow wraps instead of throwing; column 1, row 1 gives (17*31+1)*31+1 = 16369.
            unchecked {
                var result = 17;
                result = result * 31 + Column.GetHashCode();
                result = result * 31 + Row.GetHashCode();
                return result;
            }
        }
    }
}
