CREATE TABLE [HisLiqIR] (
  [HLFCorLiq] int NOT NULL,
  [FunId] int NOT NULL,
  [HLIId] smallint NOT NULL,
  [HLITitulo] nvarchar(100) NOT NULL,
  [HLIDescrip] nvarchar(100) NOT NULL,
  [HLIImporte] decimal(15,2) NOT NULL,
  [HLICodLine] smallint NOT NULL,
  PRIMARY KEY ([HLFCorLiq], [FunId], [HLIId])
);
