/*
 * Unit tests for Matrix arithmetic and equality, and for the female data loader, which the test
 * drives to completion without an engine loop. The loader test checks the static results it leaves
 * in ReadDB.
 */
using System.Collections;
using Xunit;

public class RuleTests {
	/// <summary>
	/// Builds an n-by-1 column through the single-index indexer.
	/// </summary>
	static Matrix Column(params double[] values) {
		Matrix m = new Matrix(values.Length, 1);
		for (int i = 0; i < values.Length; i++) {
			m[i] = values[i];
		}
		return m;
	}

	[Fact]
	public void MatrixMultipliesAddsAndComparesValues() {
		Matrix a = new Matrix(2, 3);
		a[0, 0] = 1; a[0, 1] = 2; a[0, 2] = 3;
		a[1, 0] = 4; a[1, 1] = 5; a[1, 2] = 6;
		// The product gives 1 − 3 = −2 and 4 − 6 = −2. Adding 10 and 20 gives 8 and 18.
		Matrix product = a * Column(1, 0, -1) + Column(10, 20);
		Assert.Equal(2, product.rows);
		Assert.Equal(8, product[0]);
		Assert.Equal(18, product[1]);

		// Changing the duplicate must not change the original, and == compares values.
		Matrix copy = product.Duplicate();
		Assert.True(copy == product);
		Assert.False(copy != product);
		copy[1] = 0;
		Assert.True(copy != product);
		Assert.Equal(18, product[1]);
		// Columns of different lengths are unequal even where their shared entries match.
		Assert.False(Column(1, 2) == Column(1, 2, 0));

		Matrix none = null;
		// null must compare correctly on either side of the operators.
		Assert.True(none == null);
		Assert.True(product != null);
		Assert.False(null == product);
	}

	[Fact]
	public void ReadDBTakesMinMaxMiddleModelAndOneBasedIndices() {
		// The loader is an iterator, and stepping MoveNext until it returns false runs it to the
		// end.
		IEnumerator loader = ReadDB.ReadDBFemale();
		while (loader.MoveNext()) {
		}
		// Bust over the five models is "84 80 88 100 94": neither end holds the max or min.
		Assert.Equal(100, ReadDB.MaxPara[32]);
		Assert.Equal(80, ReadDB.MinPara[32]);
		// Index 2 is the third model, the one whose bust of 88 lies between the min and the max.
		Assert.Equal(2, ReadDB.midModel);
		Assert.Equal(88, ReadDB.Parameter[32, ReadDB.midModel]);
		// F lists 210 indices from 1; the first three are 1 2 6.
		Assert.Equal(210, ReadDB.triangles.Count);
		// Indices are stored zero-based, each one less than the file's value.
		Assert.Equal(new[] { 0, 1, 5 }, ReadDB.triangles.GetRange(0, 3));
		Assert.Equal(111, ReadDB.Mean.rows);
		Assert.True(ReadDB.F_imported);
	}
}
