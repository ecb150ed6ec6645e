/*
 * Declares, without implementing, every data operation a concrete store must supply for a catalog
 * of volumes, programs, pending programs, albums, tracks, loans and files. Callers hold a
 * ManejadorBD and stay unaware of the storage behind it. Lookups return a DataSet or a single
 * string field, existence checks and most bulk deletes return bool, and inserts and renames return
 * int.
 */
using System;

namespace tcb3
{
	public abstract class ManejadorBD
	{
/* ************************** ABSTRACT METHODS ************************ */
		public abstract void AbrirConexion();

    	// Volumenes
		public abstract int InsertarVolumen(string Nom, string Tip, string Form);
		public abstract bool EliminarVolumen(string Vol);
		/// <summary>
		/// The new name comes first and the current name second, so swapping the arguments would
		/// rename in the opposite direction without any compiler error.
		/// </summary>
		public abstract int CambiarNombreVolumen(string NuevoNom, string Nom);
		public abstract bool ExisteVolumen(string Vol);
		public abstract string VerVolumenTipo(string Vol);
		public abstract string VerVolumenFormato(string Vol);
		public abstract System.Data.DataSet VerVolumenes();
		public abstract System.Data.DataSet VerVolumenesParaPrestar();
		public abstract System.Data.DataSet VerVolumenesConProgPendientes();
		
		// Programas
		public abstract int InsertarPrograma(string Nom, string Ver, string Cat, string Arch_Nom, string Arch_Path);
		
		// ProgPendientes
		public abstract int InsertarProgPendiente(string Nom, string Path, string Vol, string PrNom, string PrVer);
		/// <summary>
		/// A pending program is removed by name and path alone, even though inserting one also
		/// takes a volume and a program name and version.
		/// </summary>
		public abstract int EliminarProgPendiente(string Nom, string Path);
		
		/// <summary>
		/// A program is addressed by the pair of name and version here, as in ExistePrograma and
		/// VerProgramaArchivoPath, so the same name can hold several versions.
		/// </summary>
		public abstract int EliminarProgama(string Nom, string Ver);
		/// <summary>
		/// This and the next two bulk deletes take only a volume and act on everything tied to it.
		/// </summary>
		public abstract bool EliminarProgramasPendientes(string Vol);
		public abstract bool EliminarProgramas(string Vol);
		public abstract System.Data.DataSet VerProgramas();
    	public abstract System.Data.DataSet VerProgramaArchivoPath(string Nom, string Ver);
    	public abstract System.Data.DataSet BuscarProgramaNombre(string PrNom);
    	public abstract System.Data.DataSet BuscarProgramaCategoria(string PrCat);
    	public abstract System.Data.DataSet VerProgPendientes(string Vol);
    	
		public abstract bool ExistePrograma(string Nom, string Ver);

    	public abstract int InsertarAlbum(string Nom, string Art, string ArchN, string ArchP, string Vol);
    	/// <summary>
    	/// An album is addressed by name plus artist, matching ExisteAlbum and the VerAlbum
    	/// lookups.
    	/// </summary>
    	public abstract int EliminarAlbum(string Nom, string Art); 
    	public abstract bool EliminarAlbumes(string Vol);    
		public abstract System.Data.DataSet VerAlbumes(string Art);
		public abstract string VerAlbumPath(string Alb, string Art);
		public abstract string VerAlbumArchivo(string Alb, string Art);
		public abstract string VerAlbumVolumen(string Alb, string Art);
		public abstract bool EsAlbumAsociadoaCD(string Alb, string Art);
    	
		public abstract bool ExisteAlbum(string Nom, string Art);
		public abstract System.Data.DataSet VerTemas(string Alb, string Art);
		public abstract System.Data.DataSet VerTemas2(string Alb, string Art);
		
		/// <summary>
		/// The loan date is passed as a DateTime, while InsertarArchivo takes its date as a string.
		/// </summary>
		public abstract int InsertarPrestamo(string Nom, string Vol, DateTime Fecha);
		public abstract bool EliminarPrestamo(string Nom, string Vol);
		public abstract System.Data.DataSet VerPrestamos(string Persona);
		
		public abstract System.Data.DataSet VerCategorias();
		public abstract System.Data.DataSet VerArtistas();
		public abstract System.Data.DataSet VerPersonas();
		
		// Archivos
		public abstract int InsertarArchivo(string Nom, string Tam, string Fech, string Pat, string Vol);
	    public abstract bool EliminarArchivo(string Arch, string Pat); 
	    /// <summary>
	    /// The new name comes first, and the path qualifies which file named Nom is meant.
	    /// </summary>
	    public abstract int CambiarNombreArchivo(string NuevoNom, string Nom, string Pat);
    	public abstract System.Data.DataSet BuscarArchivosEn(string Path);		
    	public abstract System.Data.DataSet BuscarArchivosEnPath(string Path);
	}
}
