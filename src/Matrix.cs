/*
 * A matrix of doubles for the body model: vertex = PC * (R * A + e) + Mean. A one-column matrix
 * is read and written by one index; == and != compare sizes and values, so ParaDigUndo can tell a
 * parameter set that did not change.
 */
public class Matrix {
	public int rows;
	private double[,] values;

	public Matrix(int rows, int cols) {
		this.rows = rows;
		this.values = new double[rows, cols];
	}

	public double this[int i] {
		get { return values[i, 0]; }
		set { values[i, 0] = value; }
	}

	public double this[int i, int j] {
		get { return values[i, j]; }
		set { values[i, j] = value; }
	}

	public Matrix Duplicate() {
		Matrix m = new Matrix(rows, values.GetLength(1));
		m.values = (double[,])values.Clone();
		return m;
	}

	public static Matrix operator *(Matrix a, Matrix b) {
		int inner = a.values.GetLength(1);
		Matrix m = new Matrix(a.rows, b.values.GetLength(1));
		for (int i = 0; i < a.rows; i++) {
			for (int j = 0; j < b.values.GetLength(1); j++) {
				double sum = 0;
				for (int k = 0; k < inner; k++) {
					sum += a.values[i, k] * b.values[k, j];
				}
				m.values[i, j] = sum;
			}
		}
		return m;
	}

	public static Matrix operator +(Matrix a, Matrix b) {
		Matrix m = a.Duplicate();
		for (int i = 0; i < a.rows; i++) {
			for (int j = 0; j < a.values.GetLength(1); j++) {
				m.values[i, j] += b.values[i, j];
			}
		}
		return m;
	}

	public static bool operator ==(Matrix a, Matrix b) {
		if (ReferenceEquals(a, b)) {
			return true;
		}
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null) || a.rows != b.rows || a.values.GetLength(1) != b.values.GetLength(1)) {
			return false;
		}
		for (int i = 0; i < a.rows; i++) {
			for (int j = 0; j < a.values.GetLength(1); j++) {
				if (a.values[i, j] != b.values[i, j]) {
					return false;
				}
			}
		}
		return true;
	}

	public static bool operator !=(Matrix a, Matrix b) {
		return !(a == b);
	}

	public override bool Equals(object obj) {
		return this == obj as Matrix;
	}

	public override int GetHashCode() {
		return rows;
	}
}
