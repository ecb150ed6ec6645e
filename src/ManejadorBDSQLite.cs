/*
 * Keeps a media catalogue in SQLite behind ManejadorBD, and AbrirConexion must run first to open
 * the connection and create the six tables. Every public method passes its arguments as positional
 * parameters to one of three helpers built on Comando: Ejecutar for changes, Valor for a single
 * value, and Tabla for row sets. Tables are linked only by matching text, such as a volume name
 * repeated in the other tables, or a file name and path shared by Arch, Prog and Alb.
 */
using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace tcb3;

public class ManejadorBDSQLite(string Archivo) : ManejadorBD
{
	/// <summary>
	/// Created unopened; with ":memory:" the database lives only while this connection stays open,
	/// so each instance starts empty.
	/// </summary>
	SqliteConnection con = new("Data Source=" + Archivo);

	public override void AbrirConexion()
	{
		con.Open();
		// Each entry is a table name and its columns, with no types, keys or uniqueness, so
		// duplicate rows are accepted; IF NOT EXISTS keeps the tables already in a file database.
		foreach (var t in "Vol(Nom,Tip,Form) Arch(Nom,Tam,Fech,Pat,Vol) Prog(Nom,Ver,Cat,ArchN,ArchP) Pend(Nom,Pat,Vol,PrNom,PrVer) Alb(Nom,Art,ArchN,ArchP,Vol) Prest(Nom,Vol,Fech)".Split())
			Ejecutar("CREATE TABLE IF NOT EXISTS " + t);
	}

	SqliteCommand Comando(string Sql, object[] Val)
	{
		var c = new SqliteCommand(Sql, con);
		// Values bind by position as $1, $2 and so on; a null becomes SQL NULL, so a null argument
		// in a WHERE equality matches no row.
		for (int i = 0; i < Val.Length; i++) c.Parameters.AddWithValue("$" + (i + 1), Val[i] ?? DBNull.Value);
		return c;
	}
	int Ejecutar(string Sql, params object[] Val) => Comando(Sql, Val).ExecuteNonQuery();
	/// <summary>
	/// Gives null when no row matches, but a NULL column comes back as an empty string, since
	/// DBNull converts that way.
	/// </summary>
	string Valor(string Sql, params object[] Val) => Comando(Sql, Val).ExecuteScalar()?.ToString();
	DataSet Tabla(string Sql, params object[] Val) { var ds = new DataSet(); ds.Tables.Add().Load(Comando(Sql, Val).ExecuteReader()); return ds; }

	public override int InsertarVolumen(string Nom, string Tip, string Form) => Ejecutar("INSERT INTO Vol VALUES($1,$2,$3)", Nom, Tip, Form);
	public override bool EliminarVolumen(string Vol) => Ejecutar("DELETE FROM Vol WHERE Nom=$1", Vol) > 0;
	/// <summary>
	/// Runs only when the old name exists, and renames it in every table that holds a volume except
	/// Prog; the result is the number of rows changed across all five statements, for example 7 in
	/// the tests.
	/// </summary>
	public override int CambiarNombreVolumen(string NuevoNom, string Nom) => ExisteVolumen(Nom) ? Ejecutar("UPDATE Vol SET Nom=$1 WHERE Nom=$2;UPDATE Arch SET Vol=$1 WHERE Vol=$2;UPDATE Pend SET Vol=$1 WHERE Vol=$2;UPDATE Alb SET Vol=$1 WHERE Vol=$2;UPDATE Prest SET Vol=$1 WHERE Vol=$2", NuevoNom, Nom) : 0;
	/// <summary>
	/// Because of Valor, a volume whose type is NULL still counts as existing.
	/// </summary>
	public override bool ExisteVolumen(string Vol) => VerVolumenTipo(Vol) != null;
	public override string VerVolumenTipo(string Vol) => Valor("SELECT Tip FROM Vol WHERE Nom=$1", Vol);
	public override string VerVolumenFormato(string Vol) => Valor("SELECT Form FROM Vol WHERE Nom=$1", Vol);
	public override DataSet VerVolumenes() => Tabla("SELECT * FROM Vol");
	public override DataSet VerVolumenesParaPrestar() => Tabla("SELECT * FROM Vol WHERE Nom NOT IN(SELECT Vol FROM Prest)");
	public override DataSet VerVolumenesConProgPendientes() => Tabla("SELECT DISTINCT Vol FROM Pend");

	public override int InsertarPrograma(string Nom, string Ver, string Cat, string Arch_Nom, string Arch_Path) => Ejecutar("INSERT INTO Prog VALUES($1,$2,$3,$4,$5)", Nom, Ver, Cat, Arch_Nom, Arch_Path);
	public override int EliminarProgama(string Nom, string Ver) => Ejecutar("DELETE FROM Prog WHERE Nom=$1 AND Ver=$2", Nom, Ver);
	/// <summary>
	/// Deletes programs whose file name and path pair matches a file recorded on the volume;
	/// returns true if any were removed.
	/// </summary>
	public override bool EliminarProgramas(string Vol) => Ejecutar("DELETE FROM Prog WHERE (ArchN,ArchP) IN(SELECT Nom,Pat FROM Arch WHERE Vol=$1)", Vol) > 0;
	public override DataSet VerProgramas() => Tabla("SELECT * FROM Prog");
	public override DataSet VerProgramaArchivoPath(string Nom, string Ver) => Tabla("SELECT ArchN,ArchP FROM Prog WHERE Nom=$1 AND Ver=$2", Nom, Ver);
	/// <summary>
	/// instr gives the match position or 0, so this is a substring search; an empty name matches
	/// every program with a non-null name.
	/// </summary>
	public override DataSet BuscarProgramaNombre(string PrNom) => Tabla("SELECT * FROM Prog WHERE instr(Nom,$1)", PrNom);
	public override DataSet BuscarProgramaCategoria(string PrCat) => Tabla("SELECT * FROM Prog WHERE Cat=$1", PrCat);
	public override bool ExistePrograma(string Nom, string Ver) => VerProgramaArchivoPath(Nom, Ver).Tables[0].Rows.Count > 0;
	public override DataSet VerCategorias() => Tabla("SELECT DISTINCT Cat FROM Prog");

	public override int InsertarProgPendiente(string Nom, string Path, string Vol, string PrNom, string PrVer) => Ejecutar("INSERT INTO Pend VALUES($1,$2,$3,$4,$5)", Nom, Path, Vol, PrNom, PrVer);
	public override int EliminarProgPendiente(string Nom, string Path) => Ejecutar("DELETE FROM Pend WHERE Nom=$1 AND Pat=$2", Nom, Path);
	public override bool EliminarProgramasPendientes(string Vol) => Ejecutar("DELETE FROM Pend WHERE Vol=$1", Vol) > 0;
	public override DataSet VerProgPendientes(string Vol) => Tabla("SELECT * FROM Pend WHERE Vol=$1", Vol);

	public override int InsertarAlbum(string Nom, string Art, string ArchN, string ArchP, string Vol) => Ejecutar("INSERT INTO Alb VALUES($1,$2,$3,$4,$5)", Nom, Art, ArchN, ArchP, Vol);
	public override int EliminarAlbum(string Nom, string Art) => Ejecutar("DELETE FROM Alb WHERE Nom=$1 AND Art=$2", Nom, Art);
	public override bool EliminarAlbumes(string Vol) => Ejecutar("DELETE FROM Alb WHERE Vol=$1", Vol) > 0;
	public override DataSet VerAlbumes(string Art) => Tabla("SELECT * FROM Alb WHERE Art=$1", Art);
	public override string VerAlbumPath(string Alb, string Art) => Valor("SELECT ArchP FROM Alb WHERE Nom=$1 AND Art=$2", Alb, Art);
	public override string VerAlbumArchivo(string Alb, string Art) => Valor("SELECT ArchN FROM Alb WHERE Nom=$1 AND Art=$2", Alb, Art);
	public override string VerAlbumVolumen(string Alb, string Art) => Valor("SELECT Vol FROM Alb WHERE Nom=$1 AND Art=$2", Alb, Art);
	/// <summary>
	/// True when the album's recorded volume is still in Vol; an unknown album yields null, which
	/// matches no volume.
	/// </summary>
	public override bool EsAlbumAsociadoaCD(string Alb, string Art) => ExisteVolumen(VerAlbumVolumen(Alb, Art));
	public override bool ExisteAlbum(string Nom, string Art) => VerAlbumVolumen(Nom, Art) != null;
	/// <summary>
	/// VerTemas lists only the files directly at the album path, while VerTemas2 also includes
	/// files in its subfolders.
	/// </summary>
	public override DataSet VerTemas(string Alb, string Art) => BuscarArchivosEn(VerAlbumPath(Alb, Art));
	public override DataSet VerTemas2(string Alb, string Art) => BuscarArchivosEnPath(VerAlbumPath(Alb, Art));
	public override DataSet VerArtistas() => Tabla("SELECT DISTINCT Art FROM Alb");

	public override int InsertarPrestamo(string Nom, string Vol, DateTime Fecha) => Ejecutar("INSERT INTO Prest VALUES($1,$2,$3)", Nom, Vol, Fecha);
	public override bool EliminarPrestamo(string Nom, string Vol) => Ejecutar("DELETE FROM Prest WHERE Nom=$1 AND Vol=$2", Nom, Vol) > 0;
	public override DataSet VerPrestamos(string Persona) => Tabla("SELECT * FROM Prest WHERE Nom=$1", Persona);
	public override DataSet VerPersonas() => Tabla("SELECT DISTINCT Nom FROM Prest");

	public override int InsertarArchivo(string Nom, string Tam, string Fech, string Pat, string Vol) => Ejecutar("INSERT INTO Arch VALUES($1,$2,$3,$4,$5)", Nom, Tam, Fech, Pat, Vol);
	public override bool EliminarArchivo(string Arch, string Pat) => Ejecutar("DELETE FROM Arch WHERE Nom=$1 AND Pat=$2", Arch, Pat) > 0;
	public override int CambiarNombreArchivo(string NuevoNom, string Nom, string Pat) => Ejecutar("UPDATE Arch SET Nom=$1 WHERE Nom=$2 AND Pat=$3", NuevoNom, Nom, Pat);
	public override DataSet BuscarArchivosEn(string Path) => Tabla("SELECT * FROM Arch WHERE Pat=$1", Path);
	/// <summary>
	/// Matches the path itself or any path that continues with a / or \ separator. For example,
	/// with files at /m, /m\b and /mc, searching "/m" matches /m exactly, and the first three
	/// characters of /m\b are /m\, which also matches, while /mc does not, giving 2 rows.
	/// </summary>
	public override DataSet BuscarArchivosEnPath(string Path) => Tabla(@"SELECT * FROM Arch WHERE Pat=$1 OR substr(Pat,1,length($1)+1) IN($1||'/',$1||'\')", Path);
}
