/*
 * Holds the file name of the native Fortran library that the engine's imports target.
 */
namespace NetSTORMEngine
{
  class Global
  {
    public const string FortranDllName = "NSCore.dll";
  }
}
