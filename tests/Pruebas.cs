/*
 * Checks each area of the SQLite catalogue against the same small fixture; xUnit builds a new
 * instance per test, so each test gets a fresh in-memory database.
 */
#:package xunit.v3@3.2.2
#:project ../src/tcb3.csproj
using tcb3;
using Xunit;

public class PruebasBD
{
	ManejadorBD bd = new ManejadorBDSQLite(":memory:");
	int N(System.Data.DataSet ds) => ds.Tables[0].Rows.Count;

	public PruebasBD()
	{
		bd.AbrirConexion();
		bd.InsertarVolumen("CD", null, null);
		// Each file's name equals its path, so the program and pending entries on /m match one of
		// them.
		foreach (var p in @"/m /m\b /mc".Split()) bd.InsertarArchivo(p, "", "", p, "CD");
		bd.InsertarAlbum("A", "", "", "/m", "CD");
		bd.InsertarPrograma("P", "", "", "/m", "/m");
		bd.InsertarProgPendiente("/m", "/m", "CD", "", "");
		bd.InsertarPrestamo("", "CD", default);
	}

	[Fact]
	public void Volumenes()
	{
		// 1 volume, 3 files, 1 pending entry, 1 album and 1 loan make 7 renamed rows.
		Assert.Equal(7, bd.CambiarNombreVolumen("X", "CD"));
		bd.EliminarVolumen("X");
		Assert.Equal(0, bd.CambiarNombreVolumen("Y", "X"));
	}

	[Fact] public void Archivos() => Assert.Equal(2, N(bd.BuscarArchivosEnPath("/m")));
	[Fact] public void Programas() => Assert.True(bd.EliminarProgramas("CD"));
	[Fact] public void ProgPendientes() => Assert.Equal(1, N(bd.VerVolumenesConProgPendientes()));
	[Fact] public void Albumes() => Assert.Equal(1, N(bd.VerTemas("A", "")));

	[Fact]
	public void Prestamos()
	{
		// The only volume is on loan, so no volume is free to lend.
		Assert.Equal(0, N(bd.VerVolumenesParaPrestar()));
		bd.EliminarPrestamo("", "CD");
		Assert.Equal(1, N(bd.VerVolumenesParaPrestar()));
	}
}
